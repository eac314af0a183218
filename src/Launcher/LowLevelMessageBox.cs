/*
 * Shows modal Win32 message boxes through user32 MessageBox with no owner window. The type
 * argument carries only an icon flag, and since MB_OK is zero the box gets a single OK button. The
 * return value of MessageBox is ignored.
 */
using System;
using System.Runtime.InteropServices;

namespace Launcher
{
    public static class LowLevelMessageBox
    {
        const uint MB_OK = 0x0;
        const uint MB_ICONWARNING = 0x30;
        const uint MB_ICONERROR = 0x10;

        [DllImport("user32.dll", EntryPoint = "MessageBox")]
        static extern int MessageBox(IntPtr hWnd, string text, string caption, uint type);

        public static void ShowError(string message)
        {
            MessageBox(IntPtr.Zero, message, "Error", MB_ICONERROR);
        }

        public static void ShowWarning(string message)
        {
            MessageBox(IntPtr.Zero, message, "Warning", MB_ICONWARNING);
        }
    }
}
