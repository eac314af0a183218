// Replaces the Hardcodet.NotifyIcon.Wpf library (Hardcodet.Wpf.TaskbarNotification.TaskbarIcon) with the few
// members the launcher uses, on System.Windows.Forms.NotifyIcon; see README.md, "Stand-ins".
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Forms = System.Windows.Forms;

[assembly: XmlnsDefinition("http://www.hardcodet.net/taskbar", "Hardcodet.Wpf.TaskbarNotification")]

namespace Hardcodet.Wpf.TaskbarNotification
{
    /// <summary>
    /// An icon in the notification area of the taskbar. It shows while <see cref="UIElement.Visibility"/> is
    /// Visible, with <see cref="IconSource"/> as its image and <see cref="ToolTipText"/> as its tooltip; a right
    /// click opens its <see cref="FrameworkElement.ContextMenu"/>, a double click raises
    /// <see cref="TrayMouseDoubleClick"/>.
    /// </summary>
    public class TaskbarIcon : FrameworkElement, IDisposable
    {
        public static readonly DependencyProperty IconSourceProperty = DependencyProperty.Register(
            "IconSource", typeof(ImageSource), typeof(TaskbarIcon), new PropertyMetadata(null, OnIconSourceChanged));

        public static readonly DependencyProperty ToolTipTextProperty = DependencyProperty.Register(
            "ToolTipText", typeof(string), typeof(TaskbarIcon), new PropertyMetadata(string.Empty, OnToolTipTextChanged));

        public static readonly RoutedEvent TrayMouseDoubleClickEvent = EventManager.RegisterRoutedEvent(
            "TrayMouseDoubleClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TaskbarIcon));

        /// <summary>
        /// This stub draws the icon with a System.Windows.Forms.NotifyIcon and offers only the
        /// members shown. The library's TaskbarIcon also has balloon tips, tray popups and commands
        /// such as DoubleClickCommand, none of which exist here.
        /// </summary>
        private readonly Forms.NotifyIcon _notifyIcon = new Forms.NotifyIcon();
        private System.Drawing.Icon _icon;
        private bool _isDisposed;

        static TaskbarIcon()
        {
            VisibilityProperty.OverrideMetadata(typeof(TaskbarIcon), new PropertyMetadata(Visibility.Visible, OnVisibilityChanged));
        }

        public TaskbarIcon()
        {
            _notifyIcon.MouseDoubleClick += (sender, args) => RaiseEvent(new RoutedEventArgs(TrayMouseDoubleClickEvent, this));
            _notifyIcon.MouseUp += OnNotifyIconMouseUp;
            Dispatcher.ShutdownStarted += (sender, args) => Dispose();
            UpdateVisibility();
        }

        public ImageSource IconSource
        {
            get { return (ImageSource)GetValue(IconSourceProperty); }
            set { SetValue(IconSourceProperty, value); }
        }

        public string ToolTipText
        {
            get { return (string)GetValue(ToolTipTextProperty); }
            set { SetValue(ToolTipTextProperty, value); }
        }

        public event RoutedEventHandler TrayMouseDoubleClick
        {
            add { AddHandler(TrayMouseDoubleClickEvent, value); }
            remove { RemoveHandler(TrayMouseDoubleClickEvent, value); }
        }

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            _notifyIcon.Visible = false;
            _notifyIcon.Dispose();
            _icon?.Dispose();
        }

        private void OnNotifyIconMouseUp(object sender, Forms.MouseEventArgs e)
        {
            if (e.Button != Forms.MouseButtons.Right || ContextMenu == null)
            {
                return;
            }

            ContextMenu.DataContext = DataContext;
            ContextMenu.Placement = PlacementMode.MousePoint;
            ContextMenu.IsOpen = true;

            // The menu closes on a click elsewhere only when its window is in the foreground.
            var menuWindow = PresentationSource.FromVisual(ContextMenu) as HwndSource;
            if (menuWindow != null)
            {
                NativeMethods.SetForegroundWindow(menuWindow.Handle);
            }
        }

        private void UpdateVisibility()
        {
            if (!_isDisposed)
            {
                // Windows shows no icon without an image.
                _notifyIcon.Visible = Visibility == Visibility.Visible && _notifyIcon.Icon != null;
            }
        }

        private static void OnVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TaskbarIcon)d).UpdateVisibility();
        }

        private static void OnToolTipTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The notification area keeps at most 63 characters of a tooltip.
            var text = (string)e.NewValue ?? string.Empty;
            ((TaskbarIcon)d)._notifyIcon.Text = text.Length > 63 ? text.Substring(0, 63) : text;
        }

        private static void OnIconSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var taskbarIcon = (TaskbarIcon)d;
            var oldIcon = taskbarIcon._icon;
            taskbarIcon._icon = ToIcon(e.NewValue as BitmapSource);
            taskbarIcon._notifyIcon.Icon = taskbarIcon._icon;
            oldIcon?.Dispose();
            taskbarIcon.UpdateVisibility();
        }

        private static System.Drawing.Icon ToIcon(BitmapSource source)
        {
            if (source == null)
            {
                return null;
            }

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(source));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                stream.Position = 0;
                using (var bitmap = new System.Drawing.Bitmap(stream))
                {
                    var handle = bitmap.GetHicon();
                    using (var icon = System.Drawing.Icon.FromHandle(handle))
                    {
                        var copy = (System.Drawing.Icon)icon.Clone();
                        NativeMethods.DestroyIcon(handle);
                        return copy;
                    }
                }
            }
        }

        private static class NativeMethods
        {
            [System.Runtime.InteropServices.DllImport("user32.dll")]
            public static extern bool DestroyIcon(IntPtr handle);

            [System.Runtime.InteropServices.DllImport("user32.dll")]
            public static extern bool SetForegroundWindow(IntPtr handle);
        }
    }
}
