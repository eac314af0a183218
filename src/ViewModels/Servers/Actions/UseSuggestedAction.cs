/*
 * Load action that pairs a suggested extension with match flags. All four flags are plain settable
 * values, so IsAnyMatch is not derived from the other three.
 */
using Launcher.Extensions.Models;

namespace Launcher.ViewModels.Servers.Actions
{
    public class UseSuggestedAction : ServerModAction, ILoadModAction
    {
        public ExtensionInfo Extension { get; set; }
        
        public bool IsNameMatch { get; set; }
        
        public bool IsHashMatch { get; set; }
        
        public bool IsSignatureMatch { get; set; }

        public bool IsAnyMatch { get; set; }

        public UseSuggestedAction(ExtensionInfo extension)
        {
            Extension = extension;
        }
    }
}
