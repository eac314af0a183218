using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shell;

namespace SharedResources
{
    /// <summary>
    /// Borderless, resizeable window (the caption is drawn by a <see cref="TitleBar"/> of the window's content)
    /// that restores its last position, size and state through <see cref="LoadPlacementSettings"/> and
    /// <see cref="SavePlacementSettings"/>.
    /// </summary>
    public class ResizeableWindowBase : Window
    {
        private WindowState _lastNonMinimizedState = WindowState.Normal;

        public ResizeableWindowBase()
        {
            WindowStyle = WindowStyle.None;
            WindowChrome.SetWindowChrome(this, new WindowChrome
            {
                CaptionHeight = 0,
                GlassFrameThickness = new Thickness(0),
                ResizeBorderThickness = new Thickness(6),
                UseAeroCaptionButtons = false
            });
        }

        /// <summary>Placement saved at the last close, or null to keep the window's own position.</summary>
        protected virtual WindowPlacementData LoadPlacementSettings()
        {
            return null;
        }

        /// <summary>Stores the placement when the window closes.</summary>
        protected virtual void SavePlacementSettings(WindowPlacementData placementData)
        {
        }

        /// <summary>Fits the minimal size to the work area; <paramref name="dpiScaleX"/>/<paramref name="dpiScaleY"/> are the monitor's scale factors.</summary>
        protected virtual void UpdateWindowConstrains(double dpiScaleX, double dpiScaleY)
        {
            var workArea = SystemParameters.WorkArea;
            if (MinWidth > workArea.Width)
                MinWidth = workArea.Width;
            if (MinHeight > workArea.Height)
                MinHeight = workArea.Height;
        }

        /// <summary>Brings a minimized window back to the state it had before.</summary>
        public void Unminimize()
        {
            WindowState = _lastNonMinimizedState;
            Activate();
        }

        /// <summary>Disables the window at the system level (also its frame), e.g. while a modeless dialog is shown over it.</summary>
        public void ForceDisableWindow()
        {
            SetNativeEnabled(false);
        }

        public void ForceEnableWindow()
        {
            SetNativeEnabled(true);
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            var dpi = VisualTreeHelper.GetDpi(this);
            UpdateWindowConstrains(dpi.DpiScaleX, dpi.DpiScaleY);

            var placement = LoadPlacementSettings();
            if (placement == null)
                return;
            var native = new NativeMethods.WINDOWPLACEMENT
            {
                length = System.Runtime.InteropServices.Marshal.SizeOf(typeof(NativeMethods.WINDOWPLACEMENT)),
                flags = 0,
                showCmd = placement.ShowCmd == NativeMethods.SW_SHOWMINIMIZED ? NativeMethods.SW_SHOWNORMAL : placement.ShowCmd,
                normalPosition = new NativeMethods.RECT { Left = placement.Left, Top = placement.Top, Right = placement.Right, Bottom = placement.Bottom }
            };
            NativeMethods.SetWindowPlacement(new WindowInteropHelper(this).Handle, ref native);
        }

        protected override void OnStateChanged(EventArgs e)
        {
            if (WindowState != WindowState.Minimized)
                _lastNonMinimizedState = WindowState;
            base.OnStateChanged(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (e.Cancel)
                return;
            NativeMethods.WINDOWPLACEMENT native;
            if (NativeMethods.GetWindowPlacement(new WindowInteropHelper(this).Handle, out native))
            {
                SavePlacementSettings(new WindowPlacementData
                {
                    ShowCmd = native.showCmd,
                    Left = native.normalPosition.Left,
                    Top = native.normalPosition.Top,
                    Right = native.normalPosition.Right,
                    Bottom = native.normalPosition.Bottom
                });
            }
        }

        private void SetNativeEnabled(bool enabled)
        {
            var handle = new WindowInteropHelper(this).Handle;
            if (handle != IntPtr.Zero)
                NativeMethods.EnableWindow(handle, enabled);
        }
    }
}
