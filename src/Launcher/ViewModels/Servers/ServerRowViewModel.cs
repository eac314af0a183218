using System;
using System.Collections;
using System.Linq;
using System.Windows;

namespace Launcher.ViewModels.Servers
{
    public partial class ServerRowViewModel
    {
        /// <summary>
        /// The application's resources (labels of the server row); null while no application runs.
        /// </summary>
        private static IDictionary ApplicationResources
        {
            get { return Application.Current != null ? Application.Current.Resources : null; }
        }

        private static bool IsIgnoredMod(string modName)
        {
            return IgnoredModExactName.Contains(modName, StringComparer.InvariantCultureIgnoreCase)
                || IgnoredModPartialName.Any(t => modName.IndexOf(t, StringComparison.InvariantCultureIgnoreCase) > -1);
        }
    }
}
