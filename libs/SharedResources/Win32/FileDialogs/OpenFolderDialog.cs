/*
 * Shows a folder picker and fills SelectedFolders with the chosen paths. ShowDialog resets the
 * list, then tries the common item dialog on OS major version 6 or later unless ForceOldDialog is
 * set. If the COM class cannot be created, it falls back to the Windows Forms folder browser. Both
 * dialogs apply InitialFolder and RestoreDirectory, and the COM dialog also applies MultiSelect
 * and the client id. The result is true only when at least one path was collected.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace SharedResources.Win32.FileDialogs
{
    /// <summary>
    /// Folder selection dialog: the Explorer-style common item dialog (several folders at once when
    /// <see cref="MultiSelect"/>), or the old folder browser when <see cref="ForceOldDialog"/> is set or the new one is unavailable.
    /// </summary>
    public class OpenFolderDialog
    {
        /// <summary>
        /// Null unless the Guid constructor was used; only then is SetClientGuid called.
        /// </summary>
        private readonly Guid? _clientGuid;

        public OpenFolderDialog()
        {
        }

        /// <param name="clientGuid">Identifies the place of use; Windows remembers the last folder per id.</param>
        public OpenFolderDialog(Guid clientGuid)
        {
            _clientGuid = clientGuid;
        }

        public bool ForceOldDialog { get; set; }

        public string InitialFolder { get; set; }

        public bool MultiSelect { get; set; }

        /// <summary>Keeps the process' current directory unchanged by the dialog.</summary>
        public bool RestoreDirectory { get; set; }

        public IList<string> SelectedFolders { get; private set; } = new List<string>();

        public string SelectedFolder => SelectedFolders.Count > 0 ? SelectedFolders[0] : null;

        /// <returns>True when the user chose at least one folder.</returns>
        public bool ShowDialog(Window owner)
        {
            // A null owner, or one without a window handle yet, gives IntPtr.Zero, and the dialog
            // is then shown without an owner.
            var ownerHandle = owner != null ? new WindowInteropHelper(owner).Handle : IntPtr.Zero;
            // A fresh list for each call, so a cancelled dialog leaves SelectedFolders empty
            // instead of holding the previous choice.
            SelectedFolders = new List<string>();

            // The common item dialog needs major version 6 or later; older systems go straight to
            // the folder browser.
            if (!ForceOldDialog && Environment.OSVersion.Version.Major >= 6)
            {
                IFileOpenDialog dialog;
                try
                {
                    dialog = (IFileOpenDialog)new FileOpenDialogCoClass();
                }
                catch (COMException)
                {
                    dialog = null;
                }
                if (dialog != null)
                {
                    try
                    {
                        return ShowNewDialog(dialog, ownerHandle);
                    }
                    finally
                    {
                        // Releases the COM object right away instead of waiting for the garbage
                        // collector, whether ShowNewDialog returned or threw.
                        Marshal.ReleaseComObject(dialog);
                    }
                }
            }
            return ShowOldDialog(ownerHandle);
        }

        private bool ShowNewDialog(IFileOpenDialog dialog, IntPtr ownerHandle)
        {
            uint options;
            // Starts from the dialog's current options so that the defaults it set stay in place.
            dialog.GetOptions(out options);
            options |= NativeFileDialog.FOS_PICKFOLDERS | NativeFileDialog.FOS_FORCEFILESYSTEM | NativeFileDialog.FOS_PATHMUSTEXIST;
            if (MultiSelect)
                options |= NativeFileDialog.FOS_ALLOWMULTISELECT;
            if (RestoreDirectory)
                options |= NativeFileDialog.FOS_NOCHANGEDIR;
            dialog.SetOptions(options);

            if (_clientGuid.HasValue)
            {
                var guid = _clientGuid.Value;
                dialog.SetClientGuid(ref guid);
            }

            if (!string.IsNullOrWhiteSpace(InitialFolder))
            {
                var shellItemGuid = typeof(IShellItem).GUID;
                IShellItem folder;
                // A path that cannot be parsed is ignored, and the dialog opens at its own
                // starting folder.
                if (NativeFileDialog.SHCreateItemFromParsingName(InitialFolder, IntPtr.Zero, ref shellItemGuid, out folder) == 0 && folder != null)
                    dialog.SetFolder(folder);
            }

            var hr = dialog.Show(ownerHandle);
            // Cancelling is a normal outcome; any other failing HRESULT becomes an exception on
            // the next line, while success passes through ThrowExceptionForHR unchanged.
            if (hr == NativeFileDialog.ERROR_CANCELLED_HRESULT)
                return false;
            Marshal.ThrowExceptionForHR(hr);

            IShellItemArray results;
            dialog.GetResults(out results);
            uint count;
            results.GetCount(out count);
            for (uint i = 0; i < count; i++)
            {
                IShellItem item;
                results.GetItemAt(i, out item);
                string path;
                item.GetDisplayName(NativeFileDialog.SIGDN_FILESYSPATH, out path);
                // Items that yield no path are skipped, so the list holds only non-empty paths.
                if (!string.IsNullOrEmpty(path))
                    SelectedFolders.Add(path);
            }
            return SelectedFolders.Count > 0;
        }

        private bool ShowOldDialog(IntPtr ownerHandle)
        {
            // Saved before the dialog opens so that the finally block can restore it when
            // RestoreDirectory is set.
            var currentDirectory = Environment.CurrentDirectory;
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (!string.IsNullOrWhiteSpace(InitialFolder))
                    dialog.SelectedPath = InitialFolder;

                // NativeWindow wraps the WPF owner's handle as the IWin32Window that the Forms
                // dialog needs; ReleaseHandle detaches it again without destroying the window.
                var owner = new System.Windows.Forms.NativeWindow();
                owner.AssignHandle(ownerHandle);
                try
                {
                    if (dialog.ShowDialog(owner) != System.Windows.Forms.DialogResult.OK || string.IsNullOrEmpty(dialog.SelectedPath))
                        return false;
                }
                finally
                {
                    owner.ReleaseHandle();
                    if (RestoreDirectory)
                        Environment.CurrentDirectory = currentDirectory;
                }
                SelectedFolders.Add(dialog.SelectedPath);
                return true;
            }
        }
    }
}
