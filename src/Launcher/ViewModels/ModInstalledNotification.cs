/*
 * Builds a notification for an installed extension. The message wraps its display name between two
 * localised fragments, and the parameter is the extension itself. The action loads the extension
 * through the load manager, then raises ActionExecuted, and it can execute only while the
 * extension is not already loaded.
 */
using System;
using System.Windows.Input;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using SharedResources;

namespace Launcher.ViewModels
{
    /// <summary>
    /// Notification that a Workshop mod finished installing; its action loads the mod.
    /// </summary>
    internal class ModInstalledNotification : INotificationObject
    {
        public event EventHandler ActionExecuted;

        public ModInstalledNotification(ExtensionInfo extension, ILoadedExtensionsManager loadManager)
        {
            if (extension == null) throw new ArgumentNullException("extension");
            if (loadManager == null) throw new ArgumentNullException("loadManager");

            Parameter = extension;
            Message = Strings.Notification_Message_ModWasInstalled_BeforeName + extension.DisplayName +
                      Strings.Notification_Message_ModWasInstalled_AfterName;
            Action = new RelayCommand(() =>
            {
                // The extension is loaded before ActionExecuted is raised, so handlers already see
                // it loaded.
                loadManager.Load(extension);
                // The handler is copied to a local so an unsubscribe between the check and the
                // call cannot null it.
                var handler = ActionExecuted;
                if (handler != null) handler(this, EventArgs.Empty);
            }, () => !loadManager.IsLoaded(extension.Identifier));
        }

        public ICommand Action { get; private set; }

        public string Message { get; private set; }

        public object Parameter { get; private set; }
    }
}
