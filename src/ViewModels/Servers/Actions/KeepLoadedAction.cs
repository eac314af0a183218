/*
 * Action naming an extension to keep loaded. It adds no equality of its own, so ServerModAction's
 * ServerModInfo comparison applies.
 */
using Launcher.Extensions.Models;

namespace Launcher.ViewModels.Servers.Actions
{
    public class KeepLoadedAction : ServerModAction, ILoadModAction
    {
        public ExtensionInfo Extension { get; set; }
        
        public KeepLoadedAction(ExtensionInfo extension)
        {
            this.Extension = extension;
        }
    }
}
