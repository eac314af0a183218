/*
 * A user control with a bindable Text label and a loading animation defined in XAML that runs only
 * while the control is visible. The constructor subscribes to IsVisibleChanged. The handler starts
 * the storyboard from the control's resources when the control becomes visible and stops it when
 * it is hidden, so nothing animates off screen.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Launcher.Controls
{
    public partial class LoadingBox : UserControl
    {
        [Localizability(LocalizationCategory.Label)]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(LoadingBox), new PropertyMetadata(default(string)));

        public LoadingBox()
        {
            InitializeComponent();
            IsVisibleChanged += OnIsVisibleChanged;
        }

        Storyboard LoadingAnimationStoryboard => (Storyboard)Resources["LoadingAnimationStoryboard"];

        void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                LoadingAnimationStoryboard.Begin();
            }
            else
            {
                LoadingAnimationStoryboard.Stop();
            }
        }
    }
}
