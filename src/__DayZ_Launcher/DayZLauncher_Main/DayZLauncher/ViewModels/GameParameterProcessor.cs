/*
 * Supplies the base processor with the file paths of loaded mods, taken from the extension
 * management view model, or an empty list when mod processing is off.
 */
using Launcher.Extensions;
using Launcher.Extensions.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace Launcher.ViewModels
{
    class GameParameterProcessor : GameParameterProcessorBase 
    {
        readonly IExtensionManagementViewModel _extensionManagementViewModel;

        public GameParameterProcessor(IExtensionManagementViewModel extensionManagementViewModel)
        {
            _extensionManagementViewModel = extensionManagementViewModel;
        }

        protected override List<string> GetLoadedMods()
        {
            // Returns a fresh empty list, so the caller can use the result without a null check.
            if (!CanProcessMods)
                return new List<string>();

            return _extensionManagementViewModel.GetLoadedMods().Select(loadedModItem => loadedModItem.Path).ToList();
        }
    }
}
