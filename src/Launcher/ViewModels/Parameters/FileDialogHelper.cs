using System.Linq;

namespace Launcher.ViewModels.Parameters
{
    public static class FileDialogHelper
    {
        /// <summary>
        /// Builds the Filter string of a file dialog: "Description (patterns)|patterns|...".
        /// </summary>
        public static string Build(FileDialogFilterItems items)
        {
            return string.Join("|", items.Select(t => string.Format("{0} ({1})|{1}", t.Key, t.Value)));
        }
    }
}
