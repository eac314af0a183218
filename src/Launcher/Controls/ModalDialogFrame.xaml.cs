/*
 * A WPF frame for modal dialogs: it hosts a heading, a scrollable content control and a button
 * bar, and changes size or swaps content with storyboard animations. Callers give it a host first,
 * then fill its areas. Page changes either slide in a second scroller or go through the
 * FreezeForResize then UnfreezeForResize pair, which animates the border from its old to its new
 * measured size. While a fade or resize storyboard runs, the calling code waits in a nested
 * dispatcher frame; the storyboard's Completed handler ends that wait.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Launcher.Controls
{
    public partial class ModalDialogFrame : UserControl
    {
        #region Public events
        internal event EventHandler Activated;
        internal event EventHandler Deactivated;
        #endregion Public events

        /// <summary>
        /// Layout rounding, display-mode text and pixel snapping are set before the XAML is loaded,
        /// so text and borders of this control and its children render sharp.
        /// </summary>
        public ModalDialogFrame()
        {
            UseLayoutRounding = true;
            TextOptions.SetTextFormattingMode(this, TextFormattingMode.Display);
            SnapsToDevicePixels = true;
            InitializeComponent();
        }

        #region Internal functions and properties

        /// <summary>
        /// Must be called before SetContent or the close button, because both pass on or use this
        /// host.
        /// </summary>
        internal void SetHost(IModalDialogHost host)
        {
            _host = host;
        }

        internal void SetHeading(FrameworkElement heading)
        {
            headingArea.Content = heading;
        }

        /// <summary>
        /// A null or empty name is ignored, so any name set earlier stays.
        /// </summary>
        internal void SetAutomationName(string automationName)
        {
            if (string.IsNullOrEmpty(automationName))
            {
                return;
            }
            AutomationProperties.SetName(this, automationName);
        }

        /// <summary>
        /// The host is passed to the new control and its scroll bar settings are copied to the main
        /// scroller. A null control just clears the area. The content grid's minimum and fixed
        /// sizes are then reset, so the grow-only pinning from the last page no longer stops the
        /// grid from shrinking to fit the new page.
        /// </summary>
        internal void SetContent(ModalDialogUserControl userControl)
        {
            if (userControl != null)
            {
                userControl.SetDialogHost(_host);
                SetScrollBarVisibility(userControl.HorizontalScrollBarVisibility, userControl.VerticalScrollBarVisibility);
            }

            contentScroller.Content      = userControl;
            contentGrid.MinWidth         = 0;
            contentGrid.MinHeight        = 0;
            contentGrid.Width            = double.NaN;
            contentGrid.Height           = double.NaN;
        }

        internal void SetButtonBar(FrameworkElement buttonBar)
        {
            buttonBarArea.Content = buttonBar;
        }

        internal void SetMessage(object message)
        {
            // A null message is handled by hiding the message area.
            if (message == null)
            {
                HideMessage();
                return;
            }
        }

        internal void HideMessage()
        {
        }

        /// <summary>
        /// Pins the element's minimum size to its current size, so it can grow but never shrink.
        /// For example, after growing to 300 by 200, a later layout asking for 250 wide keeps 300.
        /// This is skipped while _resizing is set, so the resize animation can still move freely.
        /// </summary>
        private void GrowOnlyElement_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_resizing) return;
            FrameworkElement element = sender as FrameworkElement;
            if (element == null) return;

            element.MinHeight = element.ActualHeight;
            element.MinWidth  = element.ActualWidth;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Layout is forced before the frame is shown, so it appears at its final size. Handlers of
        /// Activated run before the frame takes logical focus in its enclosing focus scope. If
        /// there is no focus scope, focus is left as it was.
        /// </summary>
        public void Activate()
        {
            InvalidateArrange();
            UpdateLayout();
            Visibility = Visibility.Visible;

            Activated?.Invoke(this, EventArgs.Empty);

            DependencyObject focusScope = FocusManager.GetFocusScope(this);
            if (focusScope == null)
                return;

            FocusManager.SetFocusedElement(focusScope, this);
        }

        internal void Deactivate()
        {
            Visibility = Visibility.Hidden;

            Deactivated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Prepare a resize action by saving the border's current size. Fade out the current content.
        /// </summary>
        internal void FreezeForResize()
        {
            _resizing = true;
            _oldWidth = InnerFrameBorder.ActualWidth;
            _oldHeight = FrameBorder.ActualHeight;

            AnimateFadeOutContent();
        }

        /// <summary>
        /// Complete a resize action by updating layout to determine new border size, animating the border if size changed. Fade in new content.
        /// </summary>
        internal void UnfreezeForResize()
        {
            FrameBorder.UpdateLayout();
            InnerFrameBorder.UpdateLayout();
            _targetWidth = InnerFrameBorder.ActualWidth;
            _targetHeight = FrameBorder.ActualHeight;
            AnimateResize();
            AnimateFadeInContent();
            _resizing = false;
        }

        private void AnimateFadeInContent()
        {
            contentScroller.Visibility = Visibility.Visible;
            FadeInContentAnimation.Begin(this);
            BlockDuringAnimation();
        }

        private void AnimateFadeOutContent()
        {
            contentScroller.Visibility = Visibility.Collapsed;
            FadeOutContentAnimation.Begin(this);
            BlockDuringAnimation();
        }

        /// <summary>
        /// Both animations target FrameBorder and run for 400 ms from the saved to the measured
        /// size. FillBehavior.Stop removes the animated values at the end, so layout takes over
        /// from the animated size.
        /// </summary>
        private void AnimateResize()
        {
            Storyboard animationBoard = new Storyboard();
            DoubleAnimation widthAnimation = new DoubleAnimation(_oldWidth, _targetWidth, new Duration(TimeSpan.FromMilliseconds(400)));
            Storyboard.SetTargetName(widthAnimation, "FrameBorder");
            Storyboard.SetTargetProperty(widthAnimation, new PropertyPath("Width"));
            widthAnimation.FillBehavior = FillBehavior.Stop;
            animationBoard.Children.Add(widthAnimation);

            DoubleAnimation heightAnimation = new DoubleAnimation(_oldHeight, _targetHeight, new Duration(TimeSpan.FromMilliseconds(400)));
            Storyboard.SetTargetName(heightAnimation, "FrameBorder");
            Storyboard.SetTargetProperty(heightAnimation, new PropertyPath("Height"));
            heightAnimation.FillBehavior = FillBehavior.Stop;
            animationBoard.Children.Add(heightAnimation);

            animationBoard.Completed += OnAnimationComplete;
            animationBoard.Begin(this);

            // Blocks until OnAnimationComplete stops the nested frame.
            BlockDuringAnimation();
        }

        /// <summary>
        /// The new control goes into the second scroller, while heading and button bar change at
        /// once. The slide storyboard's Completed handler later moves the control into the main
        /// scroller.
        /// </summary>
        internal void PerformSlideTransition(ModalDialogUserControl newControl, FrameworkElement newHeading, FrameworkElement newButtonBar, bool isBackTransition)
        {
            contentScrollerNext.Content = newControl;
            SetScrollBarVisibility(contentScrollerNext, newControl.HorizontalScrollBarVisibility, newControl.VerticalScrollBarVisibility);
            contentScrollerNext.Visibility = Visibility.Visible;
            SetHeading(newHeading);
            SetButtonBar(newButtonBar);

            if (isBackTransition)
            {
                SlideBackAnimation.Begin(this);
            }
            else
            {
                SlideNextAnimation.Begin(this);
            }
        }

        private void OnAnimationComplete(object sender, EventArgs e)
        {
            UnblockAfterAnimation();
        }

        /// <summary>
        /// Empties the second scroller before calling SetContent, because a WPF element can have
        /// only one parent at a time. SetContent then also hands over the host and scroll bar
        /// settings.
        /// </summary>
        private void OnSlideCompleted(object sender, EventArgs e)
        {
            ModalDialogUserControl result = contentScrollerNext.Content as ModalDialogUserControl;
            contentScrollerNext.Content = null;
            SetContent(result);
            contentScrollerNext.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// PushFrame runs a nested message loop, so animations and input still get processed while
        /// this call waits. It returns only after UnblockAfterAnimation sets Continue to false. The
        /// finally block clears the field, so the next wait gets a new frame.
        /// </summary>
        private void BlockDuringAnimation()
        {
            try
            {
                if (_blockFrame == null)
                {
                    _blockFrame = new DispatcherFrame
                    {
                        Continue = true
                    };
                }
                Dispatcher.PushFrame(_blockFrame);
            }
            finally
            {
                _blockFrame = null;
            }
        }

        /// <summary>
        /// Does nothing when no wait is active, so a late Completed event causes no harm.
        /// </summary>
        private void UnblockAfterAnimation()
        {
            if (_blockFrame == null)
            {
                return;
            }
            _blockFrame.Continue = false;
        }

        /// <summary>
        /// The width always goes straight to the inner border. Height handling depends on the
        /// current content. For an IModalResizingDialog, a height of 400 becomes the minimum and
        /// Height goes back to auto, so the content can grow taller. Otherwise the border is fixed
        /// at 400 with no minimum. Each branch runs only when the value changes.
        /// </summary>
        internal void ResizeDialogFrame(double width, double height)
        {
            if (InnerFrameBorder.Width != width)
            {
                contentGrid.MinWidth = 0;
                InnerFrameBorder.Width = width;
            }

            if (IsResizingDialog)
            {
                if (FrameBorder.MinHeight != height)
                {
                    contentGrid.MinHeight = 0;
                    FrameBorder.MinHeight = height;
                    FrameBorder.Height = double.NaN;
                }
            }
            else if (FrameBorder.Height != height)
            {
                FrameBorder.Height = height;
                contentGrid.MinHeight = 0;
                FrameBorder.MinHeight = 0;
            }
        }

        internal void SetScrollBarVisibility(ScrollBarVisibility horizontal, ScrollBarVisibility vertical)
        {
            SetScrollBarVisibility(contentScroller, horizontal, vertical);
        }

        private void SetScrollBarVisibility(ScrollViewer target, ScrollBarVisibility horizontal, ScrollBarVisibility vertical)
        {
            target.HorizontalScrollBarVisibility = horizontal;
            target.VerticalScrollBarVisibility = vertical;
        }
        #endregion Internal functions and properties

        #region Private fields
        private IModalDialogHost _host;
        private Storyboard _slideNextAnimation;
        private Storyboard _slideBackAnimation;
        private double _oldWidth;
        private double _oldHeight;
        private double _targetWidth;
        private double _targetHeight;
        private bool _resizing;
        private DispatcherFrame _blockFrame;

        public static readonly Size MaxSize = new Size(720, 500);
        public static readonly Size MinSize = new Size(100, 153);
        public static readonly Size DefaultSize = MaxSize;
        #endregion Private fields

        private bool IsResizingDialog => (contentScroller.Content is IModalResizingDialog);
        private Storyboard FadeInContentAnimation => GetFadeInContentAnimation();
        private Storyboard FadeOutContentAnimation => GetFadeOutContentAnimation();
        private Storyboard SlideNextAnimation => GetSlideNextAnimation();
        private Storyboard SlideBackAnimation => GetSlideBackAnimation();
        /// <summary>
        /// True only while a nested wait frame exists and has not been told to stop.
        /// </summary>
        private bool IsBlockingDuringAnimation => (_blockFrame != null && _blockFrame.Continue);

        /// <summary>
        /// Builds a new storyboard on each access, with the completion handler that ends the
        /// blocking wait.
        /// </summary>
        private Storyboard GetFadeInContentAnimation()
        {
            contentScroller.Visibility = Visibility.Visible;
            var storyboard = new Storyboard();
            storyboard.Completed += OnAnimationComplete;
            return storyboard;
        }

        private Storyboard GetFadeOutContentAnimation()
        {
            contentScroller.Visibility = Visibility.Hidden;
            var storyboard = new Storyboard();
            storyboard.Completed += OnAnimationComplete;
            return storyboard;
        }

        /// <summary>
        /// Found once in FrameBorder's resources and then cached, so the Completed handler is
        /// attached only once. Stop fill lets the slide end back at the layout positions.
        /// </summary>
        private Storyboard GetSlideNextAnimation()
        {
            if (_slideNextAnimation == null)
            {
                _slideNextAnimation = FrameBorder.TryFindResource("slideNext") as Storyboard;
                _slideNextAnimation.Completed += OnSlideCompleted;
                _slideNextAnimation.FillBehavior = FillBehavior.Stop;
            }
            return _slideNextAnimation;
        }

        private Storyboard GetSlideBackAnimation()
        {
            if (_slideBackAnimation == null)
            {
                _slideBackAnimation = FrameBorder.TryFindResource("slideBack") as Storyboard;
                _slideBackAnimation.Completed += OnSlideCompleted;
                _slideBackAnimation.FillBehavior = FillBehavior.Stop;
            }
            return _slideBackAnimation;
        }

        /// <summary>
        /// Closes through the host with a null result, so SetHost must have been called first.
        /// </summary>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            _host.CloseDialog(null);
        }
    }
}
