/*
 * Base class for dialog pages. It stores a page's heading, button bar, requested size, scroll bar
 * settings and message state. Once SetDialogHost has attached an IModalDialogHost, each change is
 * forwarded to it; before that, changes stay local. StandardSize picks a preset requested size,
 * while SetSize switches to Custom and stores an explicit size. The host is also the route for
 * closing the dialog and for the FreezeForResize and UnfreezeForResize calls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Launcher.Controls
{
    public class ModalDialogUserControl : UserControl
    {
        #region Dependency properties
        /// <summary>
        /// No default value is given, so StandardSize starts at the enum's zero value; its callback
        /// recomputes the requested size.
        /// </summary>
        public static readonly DependencyProperty StandardSizeProperty = DependencyProperty.Register(
            "StandardSize",
            typeof(ModalDialogStandardSize),
            typeof(ModalDialogUserControl),
            new PropertyMetadata
            {
                PropertyChangedCallback = OnStandardSizeChanged,
            });

        /// <summary>
        /// Both scroll bar properties default to Auto and share one callback, which only tells the
        /// host to read them again.
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = DependencyProperty.Register(
            "HorizontalScrollBarVisibility",
            typeof(ScrollBarVisibility),
            typeof(ModalDialogUserControl),
            new PropertyMetadata
            {
                PropertyChangedCallback = OnScrollBarVisibilityChanged,
                DefaultValue = ScrollBarVisibility.Auto,
            });

        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.Register(
            "VerticalScrollBarVisibility",
            typeof(ScrollBarVisibility),
            typeof(ModalDialogUserControl),
            new PropertyMetadata
            {
                PropertyChangedCallback = OnScrollBarVisibilityChanged,
                DefaultValue = ScrollBarVisibility.Auto,
            });

        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(
            "Message",
            typeof(object),
            typeof(ModalDialogUserControl),
            new PropertyMetadata
            {
                PropertyChangedCallback = OnMessageChanged,
                DefaultValue = null,
            });

        public static readonly DependencyProperty MessageIconProperty = DependencyProperty.Register(
            "MessageIcon",
            typeof(object),
            typeof(ModalDialogUserControl),
            new PropertyMetadata
            {
                PropertyChangedCallback = OnMessageIconChanged,
            });

        public static readonly DependencyProperty MessageSpinnerVisibilityProperty = DependencyProperty.Register(
            "MessageSpinnerVisibility",
            typeof(Visibility),
            typeof(ModalDialogUserControl),
            new PropertyMetadata
            {
                PropertyChangedCallback = OnMessageSpinnerVisibilityChanged,
                DefaultValue = Visibility.Collapsed,
            });
        #endregion Dependency properties

        #region Properties
        public ModalDialogStandardSize StandardSize
        {
            get { return (ModalDialogStandardSize)GetValue(StandardSizeProperty); }
            set { SetValue(StandardSizeProperty, value); }
        }

        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty); }
            set { SetValue(HorizontalScrollBarVisibilityProperty, value); }
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); }
            set { SetValue(VerticalScrollBarVisibilityProperty, value); }
        }

        /// <summary>
        /// The size the page asks the host for; NaN in both dimensions means size to content.
        /// </summary>
        internal Size RequestedSize => _requestedSize;

        public FrameworkElement ButtonBar
        {
            // Built lazily on first read. The default builder returns null, so the getter keeps
            // returning null until a bar is assigned.
            get
            {
                if (_buttonBar == null)
                {
                    _buttonBar = CreateDefaultButtonBar();
                }
                return _buttonBar;
            }
            set
            {
                // Assigning the same instance is ignored. A new bar is pushed to the host at once
                // if one is attached; otherwise it is only stored.
                if (_buttonBar == value)
                {
                    return;
                }
                _buttonBar = value;
                if (_host == null)
                {
                    return;
                }
                _host.SetButtonBar(_buttonBar);
            }
        }

        public FrameworkElement Heading => _headingElement;

        /// <summary>
        /// Gives the plain text of the heading for accessibility when the heading is a TextBlock,
        /// covering all of its inline content; any other heading type yields null.
        /// </summary>
        protected internal virtual string AutomationName
        {
            get
            {
                TextBlock textBlock = Heading as TextBlock;
                if (textBlock == null)
                {
                    return null;
                }
                try
                {
                    TextRange textRange = new TextRange(textBlock.ContentStart, textBlock.ContentEnd);
                    return textRange.Text;
                }
                catch (ArgumentNullException)
                {
                    return null; // If we set empty contents, we end up with null ContentStart and ContentEnd. 
                }
            }
        }
        
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public object MessageIcon
        {
            get { return GetValue(MessageIconProperty); }
            set { SetValue(MessageIconProperty, value); }
        }

        public Visibility MessageSpinnerVisibility
        {
            get { return (Visibility)GetValue(MessageSpinnerVisibilityProperty); }
            set { SetValue(MessageSpinnerVisibilityProperty, value); }
        }
        #endregion Properties

        #region Contructors
        public ModalDialogUserControl()
            : this(null)
        {
        }

        /// <summary>
        /// A null or empty heading string gives no heading element. The margin is 20 on the left,
        /// right and bottom and 0 on top. UpdateSizeFromStandardSize runs here because the property
        /// callback does not fire for the initial default value.
        /// </summary>
        public ModalDialogUserControl(string heading)
        {
            SetHeading(heading);
            Margin = new Thickness(20, 0, 20, 20);
            UpdateSizeFromStandardSize();
        }
        #endregion Contructors

        #region Public functions
        public void SetHeading(string headingText)
        {
            SetHeading(!string.IsNullOrEmpty(headingText) ? WPFHelper.CreateTextBlock(headingText) : null);
        }

        /// <summary>
        /// Stored even without a host, so Heading and AutomationName reflect it; forwarded at once
        /// when a host is attached.
        /// </summary>
        public void SetHeading(FrameworkElement element)
        {
            _headingElement = element;
            if (_host == null)
            {
                return;
            }
            _host.SetHeading(_headingElement);
        }

        private void HandleKeyDownEvents(object sender, KeyEventArgs args)
        {
            // Keeps _capsLockStatus matching the keyboard's Caps Lock toggle state, flipping it
            // only when the two differ.
            if (_capsLockStatus != Keyboard.IsKeyToggled(Key.Capital))
            {
                _capsLockStatus = !_capsLockStatus;
            }
        }
        #endregion Public functions

        #region Private, internal functions

        #region Dependency Property Callbacks

        private static void OnStandardSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ModalDialogUserControl userControl = d as ModalDialogUserControl;
            if (userControl == null)
            {
                return;
            }
            userControl.UpdateSizeFromStandardSize();
        }

        private static void OnScrollBarVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ModalDialogUserControl userControl = d as ModalDialogUserControl;
            if (userControl == null)
            {
                return;
            }
            userControl.UpdateScrollBarVisibility();
        }

        /// <summary>
        /// Maps StandardSize to a preset: Large 720x520, Medium 520x450, Small 370x250, Long
        /// 720x680, SizeToContent NaN x NaN. Custom returns before notifying the host, so a size
        /// set by SetSize is kept. A value that matches no case keeps the previous size but still
        /// notifies the host.
        /// </summary>
        void UpdateSizeFromStandardSize()
        {
            switch (StandardSize)
            {
                case ModalDialogStandardSize.Large:
                    _requestedSize = LargeSize;
                    break;

                case ModalDialogStandardSize.Medium:
                    _requestedSize = MediumSize;
                    break;

                case ModalDialogStandardSize.Small:
                    _requestedSize = SmallSize;
                    break;

                case ModalDialogStandardSize.Long:
                    _requestedSize = LongSize;
                    break;

                case ModalDialogStandardSize.Custom:
                    return;

                case ModalDialogStandardSize.SizeToContent:
                    _requestedSize = UndefinedSize;
                    break;

            }

            if (_host == null)
            {
                return;
            }
            _host.OnRequestedSizeChanged();
        }

        void UpdateScrollBarVisibility()
        {
            if (_host == null)
            {
                return;
            }
            _host.OnScrollVisibilityChanged();
        }

        /// <summary>
        /// Null hides the host's message; any other value is handed to the host. Without a host,
        /// nothing happens and the value is held only by the property.
        /// </summary>
        void UpdateMessage(object value)
        {
            if (value == null)
            {
                if (_host == null)
                {
                    return;
                }
                _host.HideMessage();
            }
            else
            {
                if (_host == null)
                {
                    return;
                }
                _host.SetMessage(value);
            }
        }

        private static void OnMessageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ModalDialogUserControl userControl = d as ModalDialogUserControl;
            if (userControl == null)
            {
                return;
            }
            userControl.UpdateMessage(e.NewValue);
        }

        private static void OnMessageIconChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ModalDialogUserControl userControl = sender as ModalDialogUserControl;
            // Unlike the other callbacks, this one checks the host inline and passes the new icon
            // value straight through.
            if (userControl == null || userControl._host == null)
            {
                return;
            }
            userControl._host.SetMessageIcon(e.NewValue);
        }

        private static void OnMessageSpinnerVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ModalDialogUserControl userControl = d as ModalDialogUserControl;
            if (userControl == null)
            {
                return;
            }
            userControl.UpdateMessageSpinnerVisibility();
        }

        void UpdateMessageSpinnerVisibility()
        {
            if (_host == null)
            {
                return;
            }
            _host.OnMessageSpinnerVisibilityChanged();
        }
        #endregion Dependency Property Callbacks

        /// <summary>
        /// Overridable hooks; the base implementation returns true on every call.
        /// </summary>
        protected internal virtual bool OnOk()
        {
            return true;
        }

        protected internal virtual bool OnCancel()
        {
            return true;
        }

        /// <summary>
        /// Does nothing until a host is attached; null, true or false is passed to the host
        /// unchanged.
        /// </summary>
        public void CloseDialog(bool? dialogResult)
        {
            if (_host == null)
            {
                return;
            }
            _host.CloseDialog(dialogResult);
        }

        /// <summary>
        /// Switching to Custom first runs the StandardSize callback, whose Custom branch returns
        /// without touching the size, so the host is notified only once below, with the explicit
        /// size. Example: SetSize(600, 400) on a Large page leaves RequestedSize at 600x400 and
        /// StandardSize at Custom.
        /// </summary>
        public void SetSize(double width, double height)
        {
            StandardSize = Launcher.Controls.ModalDialogStandardSize.Custom;
            _requestedSize = new Size(width, height);
            if (_host == null)
            {
                return;
            }
            _host.OnRequestedSizeChanged();
        }

        /// <summary>
        /// This call and UnfreezeForResize forward to the host in whatever order the caller uses
        /// them; both do nothing when no host is attached.
        /// </summary>
        public void FreezeForResize()
        {
            if (_host == null)
            {
                return;
            }
            _host.FreezeForResize();
        }

        public void UnfreezeForResize()
        {
            if (_host == null)
            {
                return;
            }
            _host.UnfreezeForResize();
        }

        /// <summary>
        /// Only stores the host; values set earlier, such as the heading or button bar, are not
        /// sent to it by this call.
        /// </summary>
        public void SetDialogHost(IModalDialogHost host)
        {
            _host = host;
        }

        private FrameworkElement CreateDefaultButtonBar()
        {
            return null;
        }

        #endregion Private, internal functions

        #region Private, internal fields
        private IModalDialogHost _host;
        private FrameworkElement _buttonBar;
        private FrameworkElement _headingElement;
        private bool _capsLockStatus;
        /// <summary>
        /// Starts at LargeSize, which stays in effect until a StandardSize case or SetSize replaces
        /// it.
        /// </summary>
        private Size _requestedSize = ModalDialogUserControl.LargeSize;

        public static readonly Size LongSize = new Size(720, 680);
        public static readonly Size LargeSize = new Size(720, 520);
        public static readonly Size MediumSize = new Size(520, 450);
        public static readonly Size SmallSize = new Size(370, 250);
        /// <summary>
        /// NaN in both dimensions, used for SizeToContent.
        /// </summary>
        private static readonly Size UndefinedSize = new Size(double.NaN, double.NaN);
        #endregion Private, internal fields
    }
}
