using System.Windows;

namespace SharedResources
{
    /// <summary>Shows a <see cref="MessageBoxTemplate"/> in the system's own message box (usable before any window exists).</summary>
    public static class WindowsMessageBoxHelper
    {
        public static MessageBoxResult ShowSystemDialog(MessageBoxTemplate template, params object[] args)
        {
            return MessageBox.Show(template.FormatMessage(args), template.Caption ?? "", template.Button, template.Image, template.DefaultResult);
        }
    }
}
