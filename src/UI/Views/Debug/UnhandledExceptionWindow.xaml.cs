using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows;
using Utils;

namespace Launcher
{
    public partial class UnhandledExceptionWindow
    {
        #region Attributes

        string _errorMessage;

        #endregion

        #region Properties

        /// <summary>
        /// Holds the exception message
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                // Every assignment rebuilds the whole text box contents from the new message plus
                // the environment block.
                SetErrorText(_errorMessage);
            }
        }

        /// <summary>
        /// Updates the Error Message Text Box with the error message passed into this window
        /// and adds some information about the app
        /// </summary>
        /// <param name="errorMessage"></param>
        void SetErrorText(string errorMessage)
        {
            var sb = new StringBuilder(errorMessage);

            // Puts the environment block on its own line after the message.
            sb.AppendLine();
            AddValue(sb, "App Version", Application.Current.GetVersion());
            AddValue(sb, "CLR Version", Environment.Version);
            AddValue(sb, "OS Version", Environment.OSVersion);
            AddValue(sb, "Is 64b Operating System", Environment.Is64BitOperatingSystem);
            AddValue(sb, "System Directory", Environment.SystemDirectory);
            AddValue(sb, "Has ShutdownStarted", Environment.HasShutdownStarted);
            AddValue(sb, "Processor Count", Environment.ProcessorCount);
            AddValue(sb, "Machine Name", Environment.MachineName);

            ErrorMessageTextBox.Text = sb.ToString();
        }

        /// <summary>
        /// Add a key-value pair to a string builder
        /// </summary>
        /// <param name="sb">The string builder to add to</param>
        /// <param name="key">The key</param>
        /// <param name="value">The value</param>
        static void AddValue(StringBuilder sb, string key, object value)
        {
            // Pads "key:" on the right to 30 characters, so values line up: "CLR Version:" (12
            // chars) gets 18 padding spaces, then the separator space, so the value starts at
            // column 32. Longer keys are not truncated.
            sb.AppendFormat("{0,-30} {1}", key + ":", value).AppendLine();
        }

        #endregion
        public UnhandledExceptionWindow()
        {
            InitializeComponent();
        }

        public UnhandledExceptionWindow(string errorMessage)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the setter writes into ErrorMessageTextBox.
            ErrorMessage = errorMessage;
        }

        /// <summary>
        ///  Adds Text to clipboard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetData(DataFormats.UnicodeText, ErrorMessageTextBox.Text);
        }

        /// <summary>
        /// Shuts the app down when Quit is pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called from view")]
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Quit();
        }

        /// <summary>
        /// Shuts down the app
        /// </summary>
        static void Quit()
        {
            // Exit code 1 marks the process as ending after an error.
            Application.Current.Shutdown(1);
        }

        /// <summary>
        /// If *for some reason* this window gets closed, at least still shut the app down.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called from view")]
        private void UnhandledExceptionWindow_OnClosed(object sender, EventArgs e)
        {
            // Closing the window by any route still ends the app with the same exit code as Quit.
            Quit();
        }
    }
}
