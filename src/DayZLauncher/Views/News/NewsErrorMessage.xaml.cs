/*
 * A user control that shows a news error: a message and a retry command exposed as dependency
 * properties for its markup to bind.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Launcher.Controls
{
    public partial class NewsErrorMessage : UserControl
    {
        /// <summary>
        /// Command run by the retry action; it is null by default, so no retry command is set until
        /// one is bound.
        /// </summary>
        public static readonly DependencyProperty TryAgainCommandProperty =
            DependencyProperty.Register("TryAgainCommand", typeof(ICommand), typeof(NewsErrorMessage), new PropertyMetadata(default(ICommand)));

        public ICommand TryAgainCommand
        {
            get { return (ICommand)GetValue(TryAgainCommandProperty); }
            set { SetValue(TryAgainCommandProperty, value); }
        }

        /// <summary>
        /// Error text shown to the user; it is null until it is set.
        /// </summary>
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(NewsErrorMessage), new PropertyMetadata(default(string)));

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public NewsErrorMessage()
        {
            this.InitializeComponent();
        }
    }
}
