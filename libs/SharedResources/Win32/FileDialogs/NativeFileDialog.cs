/*
 * Declares the COM types of the Windows common item dialog and of the shell items it returns,
 * along with the option flags and helper function that OpenFolderDialog uses. Creating
 * FileOpenDialogCoClass with new instantiates the COM class, and casting the result to
 * IFileOpenDialog queries that interface. Results come back as IShellItem objects, read one by one
 * through IShellItemArray and turned into paths with GetDisplayName.
 */
using System;
using System.Runtime.InteropServices;

namespace SharedResources.Win32.FileDialogs
{
    // COM declarations of the Windows Vista+ common item dialog (shobjidl.h), used by OpenFolderDialog.

    [ComImport, Guid("DC1C5A9C-E88A-4dde-A5A1-60F82A20AEF7")]
    internal class FileOpenDialogCoClass
    {
    }

    /// <summary>
    /// With InterfaceIsIUnknown the declaration order defines the vtable slots, so these methods
    /// must stay in native order, including the inherited IModalWindow and IFileDialog ones;
    /// reordering or dropping an entry calls the wrong native method.
    /// </summary>
    [ComImport, Guid("d57c7288-d4ad-4768-be02-9d969532d960"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IFileOpenDialog
    {
        /// <summary>
        /// PreserveSig hands back the HRESULT instead of throwing, so the caller can tell a cancel
        /// from a failure; the other methods throw COMException on a failing HRESULT.
        /// </summary>
        [PreserveSig]
        int Show(IntPtr parent);
        void SetFileTypes(uint cFileTypes, IntPtr rgFilterSpec);
        void SetFileTypeIndex(uint iFileType);
        void GetFileTypeIndex(out uint piFileType);
        void Advise(IntPtr pfde, out uint pdwCookie);
        void Unadvise(uint dwCookie);
        void SetOptions(uint fos);
        void GetOptions(out uint pfos);
        void SetDefaultFolder(IShellItem psi);
        void SetFolder(IShellItem psi);
        void GetFolder(out IShellItem ppsi);
        void GetCurrentSelection(out IShellItem ppsi);
        void SetFileName([MarshalAs(UnmanagedType.LPWStr)] string pszName);
        void GetFileName([MarshalAs(UnmanagedType.LPWStr)] out string pszName);
        void SetTitle([MarshalAs(UnmanagedType.LPWStr)] string pszTitle);
        void SetOkButtonLabel([MarshalAs(UnmanagedType.LPWStr)] string pszText);
        void SetFileNameLabel([MarshalAs(UnmanagedType.LPWStr)] string pszLabel);
        void GetResult(out IShellItem ppsi);
        void AddPlace(IShellItem psi, int fdap);
        void SetDefaultExtension([MarshalAs(UnmanagedType.LPWStr)] string pszDefaultExtension);
        void Close(int hr);
        void SetClientGuid(ref Guid guid);
        void ClearClientData();
        void SetFilter(IntPtr pFilter);
        void GetResults(out IShellItemArray ppenum);
        void GetSelectedItems(out IShellItemArray ppsai);
    }

    /// <summary>
    /// The same slot-order rule applies to these members.
    /// </summary>
    [ComImport, Guid("43826d1e-e718-42ee-bc55-a1e261c37bfe"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IShellItem
    {
        void BindToHandler(IntPtr pbc, ref Guid bhid, ref Guid riid, out IntPtr ppv);
        void GetParent(out IShellItem ppsi);
        void GetDisplayName(uint sigdnName, [MarshalAs(UnmanagedType.LPWStr)] out string ppszName);
        void GetAttributes(uint sfgaoMask, out uint psfgaoAttribs);
        void Compare(IShellItem psi, uint hint, out int piOrder);
    }

    [ComImport, Guid("b63ea76d-1f85-456f-a19c-48159efa858b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IShellItemArray
    {
        void BindToHandler(IntPtr pbc, ref Guid bhid, ref Guid riid, out IntPtr ppvOut);
        void GetPropertyStore(int flags, ref Guid riid, out IntPtr ppv);
        void GetPropertyDescriptionList(IntPtr keyType, ref Guid riid, out IntPtr ppv);
        void GetAttributes(int dwAttribFlags, uint sfgaoMask, out uint psfgaoAttribs);
        void GetCount(out uint pdwNumItems);
        void GetItemAt(uint dwIndex, out IShellItem ppsi);
        void EnumItems(out IntPtr ppenumShellItems);
    }

    internal static class NativeFileDialog
    {
        /// <summary>
        /// These flags are OR-ed into the dialog's current options: picking folders always adds
        /// pick-folders, force-file-system and path-must-exist, and adds multiselect and
        /// no-change-dir on request.
        /// </summary>
        public const uint FOS_NOCHANGEDIR = 0x8;
        public const uint FOS_PICKFOLDERS = 0x20;
        public const uint FOS_FORCEFILESYSTEM = 0x40;
        public const uint FOS_ALLOWMULTISELECT = 0x200;
        public const uint FOS_PATHMUSTEXIST = 0x800;
        public const uint SIGDN_FILESYSPATH = 0x80058000;
        /// <summary>
        /// The HRESULT that Show returns when the user cancels.
        /// </summary>
        public const int ERROR_CANCELLED_HRESULT = unchecked((int)0x800704C7);

        /// <summary>
        /// Returns an HRESULT, zero on success, and builds a shell item for a path so that it can
        /// be passed to SetFolder.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode, PreserveSig = true)]
        public static extern int SHCreateItemFromParsingName(string pszPath, IntPtr pbc, ref Guid riid, out IShellItem ppv);
    }
}
