/*
 * Walks WPF element trees in both directions. FindParent climbs through GetParent, which prefers
 * the visual parent and falls back to the logical parent, and stops at the first object of the
 * requested type. VisualDescendentsOfType walks down the visual tree only and yields matches in
 * depth-first pre-order. Neither method returns the starting object itself.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Utils
{
    public static class VisualTreeExtensions
    {
        /// <summary>The nearest ancestor of type <typeparamref name="T"/> (visual tree, else logical tree); null if none.</summary>
        public static T FindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            var current = GetParent(child);
            while (current != null)
            {
                var match = current as T;
                if (match != null) return match;
                current = GetParent(current);
            }
            return null;
        }

        /// <summary>Every descendant of type <typeparamref name="T"/> in the visual tree, depth first.</summary>
        public static IEnumerable<T> VisualDescendentsOfType<T>(this DependencyObject root) where T : DependencyObject
        {
            if (root == null) yield break;
            var count = VisualTreeHelper.GetChildrenCount(root);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(root, i);
                var match = child as T;
                // A match is yielded before its own descendants, and the walk goes on below it, so
                // nested matches are all returned.
                if (match != null) yield return match;
                foreach (var descendant in VisualDescendentsOfType<T>(child))
                {
                    yield return descendant;
                }
            }
        }

        private static DependencyObject GetParent(DependencyObject child)
        {
            if (child == null) return null;
            // VisualTreeHelper.GetParent accepts only Visual and Visual3D, so other objects such
            // as content elements go straight to the logical tree; a visual whose visual parent is
            // null also falls back there.
            if (child is Visual || child is Visual3D)
            {
                var parent = VisualTreeHelper.GetParent(child);
                if (parent != null) return parent;
            }
            return LogicalTreeHelper.GetParent(child);
        }
    }
}
