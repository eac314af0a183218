/*
 * Lets the user copy an extension's mod folder elsewhere, optionally registering the copy as a
 * local mod. Both handlers are async void, so each catches and logs every exception itself. Both
 * go through one shared helper that checks the source folder, asks for a target folder and copies
 * recursively. A null result from the helper means nothing was copied.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using SharedResources.Win32.FileDialogs;
using Utils.IO;

namespace Launcher.Extensions.ViewModels
{
    internal partial class ExtensionViewModel
    {
        /// <summary>Copies the mod folder into a folder the user picks.</summary>
        private async void CopyToFolderHandler()
        {
            try
            {
                await CopyModFolderToUserFolderAsync();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>Copies the mod folder into a folder the user picks and adds the copy as a local mod.</summary>
        private async void CopyToLocalModHandler()
        {
            try
            {
                var copyPath = await CopyModFolderToUserFolderAsync();
                // Null means the source folder was missing or the dialog was cancelled or empty,
                // so nothing is registered.
                if (copyPath != null)
                    _parent.LocalExtensionStorage.AddDirectory(copyPath);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private async System.Threading.Tasks.Task<string> CopyModFolderToUserFolderAsync()
        {
            var source = ExtensionInfo.FileSystemObject as DirectoryInfo;
            if (source == null || !source.Exists)
            {
                MessageBox.Show(Strings.Addons_Message_UnableToOpenAddonFolder);
                return null;
            }

            var dialog = new OpenFolderDialog { MultiSelect = false };
            if (!dialog.ShowDialog(Application.Current.MainWindow))
                return null;
            var targetFolder = dialog.SelectedFolders.FirstOrDefault();
            if (string.IsNullOrWhiteSpace(targetFolder))
                return null;

            // The copy goes into a subfolder of the chosen folder, named by GetFreeFolderName from
            // the source folder's name, not into the chosen folder itself.
            var destination = Path.Combine(targetFolder, GetFreeFolderName(targetFolder, source.Name));
            Logger.InfoFormat("Copying mod {0} to {1}", source.FullName, destination);
            await FileSystemUtils.DirectoryCopy(source.FullName, destination, true, true, new Progress<FileProgressData>());
            return destination;
        }
    }
}
