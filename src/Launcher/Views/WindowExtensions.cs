using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Launcher.Views
{
    public static class WindowExtensions
    {
        private const int GWL_STYLE = -16;
        private const int WS_MINIMIZEBOX = 0x20000;

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Removes the minimize button from the window's title bar (call once the window has a handle).
        /// </summary>
        public static void HideMinimizeButton(this Window window)
        {
            IntPtr handle = new WindowInteropHelper(window).Handle;
            SetWindowLong(handle, GWL_STYLE, GetWindowLong(handle, GWL_STYLE) & ~WS_MINIMIZEBOX);
        }
    }
}
