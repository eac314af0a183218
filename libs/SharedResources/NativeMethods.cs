/*
 * Declares the user32 functions, constants and structures for reading and setting a window's
 * placement, enabling its native handle and changing its style bits; ResizeableWindowBase uses the
 * placement and enable calls.
 */
using System;
using System.Runtime.InteropServices;

namespace SharedResources
{
    internal static class NativeMethods
    {
        public const int GWL_STYLE = -16;
        public const int WS_MINIMIZEBOX = 0x20000;
        public const int SW_SHOWNORMAL = 1;
        public const int SW_SHOWMINIMIZED = 2;
        public const int SW_SHOWMAXIMIZED = 3;

        /// <summary>
        /// Sequential layout keeps the fields in declaration order, so the marshalled struct
        /// matches the native one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Callers set length to the marshalled size of this struct before SetWindowPlacement;
        /// normalPosition holds the restored bounds even while the window is maximized or
        /// minimized.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPLACEMENT
        {
            public int length;
            public int flags;
            public int showCmd;
            public POINT minPosition;
            public POINT maxPosition;
            public RECT normalPosition;
        }

        /// <summary>
        /// With SetLastError set, Marshal.GetLastWin32Error gives the Win32 error when the call
        /// returns false.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool GetWindowPlacement(IntPtr hWnd, out WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        public static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
