/*
 * Action naming an extension to unload through a settable ExtensionInfo, using ServerModAction
 * equality.
 */
using Launcher.Extensions.Models;

namespace Launcher.ViewModels.Servers.Actions
{
    public class UnloadAction : ServerModAction
    {
        public ExtensionInfo ExtensionInfo { get; set; }
    }
}
