using Launcher.Extensions.Models;

namespace Launcher.ViewModels
{
    /// <summary>
    /// A dependency that has to be subscribed and/or loaded together with the mods the user loads.
    /// </summary>
    public class LoadItemViewModel : DependencyItemViewModel
    {
        public LoadItemViewModel(IAddonIdentifier identifier, string displayName, string authorName, string url, ulong size)
            : base(identifier, displayName, authorName, url, size)
        {
        }

        internal new static LoadItemViewModel FromExtension(ExtensionInfo ex)
        {
            return new LoadItemViewModel(ex.Identifier, ex.DisplayName, ex.Author, ex.Url, ex.FileSystemSpaceRequired)
            {
                IsSubscribed = true,
                WasMissing = false,
                Extension = ex
            };
        }
    }
}
