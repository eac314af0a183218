/*
 * Holds visual theme state for binding: a background image and brush, each a notifying property,
 * and the theme's English name, kept in a plain field set through the ref-based SetValue.
 */
using System.Windows.Media;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
    /// <summary>
    /// This class is responsible for visual theme  
    /// </summary>
    internal class VisualThemeViewModel : ViewModel
    {
        private readonly NotifyingProperty<ImageSource> BackgroundImageProperty = N.Create("BackgroundImage", (ImageSource)null);
        private readonly NotifyingProperty<Brush> BackgroundBrushProperty = N.Create("BackgroundBrush", (Brush)null);
        private string _themeEnglishName;
        
        public ImageSource BackgroundImage
        {
            get { return GetValue(BackgroundImageProperty); }
            set { SetValue(BackgroundImageProperty, value, false); }
        }

        public Brush BackgroundBrush
        {
            get { return GetValue(BackgroundBrushProperty); }
            set { SetValue(BackgroundBrushProperty, value, false); }
        }

        public string ThemeEnglishName
        {
            get { return _themeEnglishName; }
            set { SetValue(ref _themeEnglishName, value); }
        }
    }
}
