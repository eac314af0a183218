/*
 * A navigation button with three extra dependency properties, ShowBadge, BadgeValue and IsActive,
 * for styles and bindings to read. The class adds no behaviour of its own around them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Launcher.Controls {
    public class MainNavButton : Button {
        public bool ShowBadge {
            get { return (bool)GetValue(ShowBadgeProperty); }
            set { SetValue(ShowBadgeProperty, value); }
        }

        /// <summary>
        /// Defaults to false. Nothing in this class links it to BadgeValue, so each must be set on
        /// its own.
        /// </summary>
        public static readonly DependencyProperty ShowBadgeProperty =
            DependencyProperty.Register("ShowBadge", typeof(bool),
            typeof(MainNavButton), new PropertyMetadata(default(bool)));

        public int BadgeValue {
            get { return (int)GetValue(BadgeValueProperty); }
            set { SetValue(BadgeValueProperty, value); }
        }

        /// <summary>
        /// Defaults to 0 and is stored as given, with no range check or coercion.
        /// </summary>
        public static readonly DependencyProperty BadgeValueProperty =
            DependencyProperty.Register("BadgeValue", typeof(int),
            typeof(MainNavButton), new PropertyMetadata(default(int)));

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        /// <summary>
        /// Defaults to false and is set only by callers or bindings, never by the button itself.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive", typeof(bool), typeof(MainNavButton), new PropertyMetadata(default(bool)));
    }
}
