using System.Globalization;
using System.Windows;

namespace SharedResources
{
    /// <summary>
    /// Text, caption, buttons and icon of a message box, declared as a resource, e.g.
    /// &lt;shared:MessageBoxTemplate x:Key="RestartNow" Caption="..." Message="..." Button="YesNo" Image="Question" /&gt;.
    /// The message may hold format items ({0}) that the caller fills in.
    /// </summary>
    public class MessageBoxTemplate
    {
        public string Caption { get; set; }

        public string Message { get; set; }

        public MessageBoxButton Button { get; set; } = MessageBoxButton.OK;

        public MessageBoxImage Image { get; set; } = MessageBoxImage.None;

        public MessageBoxResult DefaultResult { get; set; } = MessageBoxResult.None;

        internal string FormatMessage(object[] args)
        {
            var message = Message ?? "";
            if (args == null || args.Length == 0)
                return message;
            return string.Format(CultureInfo.CurrentCulture, message, args);
        }
    }
}
