/*
 * Makes a templated control act as the caption of the window that holds it. OnApplyTemplate wires
 * the three template buttons, and mouse presses on the bar drag the window or toggle maximize.
 * Each action looks up the owning window when it runs, and IsMaximized mirrors the window state
 * after each toggle made here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SharedResources
{
    /// <summary>
    /// Caption of a borderless window: shows the window's title, moves the window when dragged, maximizes/restores
    /// on double click and has minimize, maximize/restore and close buttons.
    /// </summary>
    [TemplatePart(Name = "PART_MinimizeButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_MaximizeButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_CloseButton", Type = typeof(ButtonBase))]
    public class TitleBar : Control
    {
        public static readonly DependencyProperty IsMaximizedProperty = D.Register<bool, TitleBar>("IsMaximized");

        static TitleBar()
        {
            // Lets the control take its default style, and with it its template, from the theme
            // resources keyed by its type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TitleBar), new FrameworkPropertyMetadata(typeof(TitleBar)));
        }

        /// <summary>True while the window is maximized (the maximize button then restores).</summary>
        public bool IsMaximized
        {
            get { return (bool)GetValue(IsMaximizedProperty); }
            set { SetValue(IsMaximizedProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Hook("PART_MinimizeButton", w => w.WindowState = WindowState.Minimized);
            Hook("PART_MaximizeButton", ToggleMaximized);
            Hook("PART_CloseButton", w => w.Close());
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            var window = Window.GetWindow(this);
            if (window == null)
                return;
            // Marking the press handled stops it from bubbling on to the bar's ancestors.
            e.Handled = true;
            if (e.ClickCount == 2)
            {
                // A double click maximizes only windows the user may resize; other resize modes
                // ignore it.
                if (window.ResizeMode == ResizeMode.CanResize || window.ResizeMode == ResizeMode.CanResizeWithGrip)
                    ToggleMaximized(window);
            }
            else
            {
                // DragMove runs a modal move loop until the left button is released, so it only
                // works while that button is down, as it is here.
                window.DragMove();
            }
        }

        private void ToggleMaximized(Window window)
        {
            window.WindowState = window.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
            IsMaximized = window.WindowState == WindowState.Maximized;
        }

        private void Hook(string partName, System.Action<Window> action)
        {
            var button = GetTemplateChild(partName) as ButtonBase;
            // A template without this part simply gets no behaviour for that button.
            if (button == null)
                return;
            button.Click += (sender, args) =>
            {
                var window = Window.GetWindow(this);
                if (window != null)
                    action(window);
            };
        }
    }
}
