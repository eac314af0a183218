using System.Windows;
using System.Windows.Interop;

namespace SharedResources
{
    public static class WindowExtensions
    {
        /// <summary>Removes the minimize button from the window's system frame (call once its handle exists, e.g. on SourceInitialized).</summary>
        public static void HideMinimizeButton(this Window window)
        {
            var handle = new WindowInteropHelper(window).Handle;
            if (handle == System.IntPtr.Zero)
                return;
            var style = NativeMethods.GetWindowLong(handle, NativeMethods.GWL_STYLE);
            NativeMethods.SetWindowLong(handle, NativeMethods.GWL_STYLE, style & ~NativeMethods.WS_MINIMIZEBOX);
        }
    }
}
