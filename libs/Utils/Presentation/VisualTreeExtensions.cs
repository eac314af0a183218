using System.Windows;

namespace Utils.Presentation
{
    public static class VisualTreeExtensions
    {
        /// <summary>The nearest ancestor of type <typeparamref name="T"/> (visual tree, else logical tree); null if none.</summary>
        public static T FindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            return Utils.VisualTreeExtensions.FindParent<T>(child);
        }
    }
}
