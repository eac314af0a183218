/*
 * A button that, when clicked, opens an attached ContextMenu as a drop-down at a chosen position.
 * OnClick is overridden without calling the base method, so the Click event is not raised and no
 * Command bound to the button runs; the menu is the button's only action.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Launcher.Controls
{
    public class DropDownButton : Button
    {
        public static readonly DependencyProperty DropDownProperty =
            DependencyProperty.Register("DropDown",
                typeof (ContextMenu),
                typeof (DropDownButton),
                new UIPropertyMetadata(null));

        /// <summary>
        /// Menu placement relative to the target; defaults to Bottom, below it.
        /// </summary>
        public static readonly DependencyProperty DropDownPlacementModeProperty =
            DependencyProperty.Register("DropDownPlacementMode",
                typeof(PlacementMode),
                typeof(DropDownButton),
                new PropertyMetadata(PlacementMode.Bottom));

        /// <summary>
        /// Element the menu is placed against; when it is left null, OnClick uses the button
        /// itself.
        /// </summary>
        public static readonly DependencyProperty PlacementTargetProperty =
           DependencyProperty.Register("PlacementTarget",
               typeof(UIElement),
               typeof(DropDownButton));

        public ContextMenu DropDown
        {
            get { return (ContextMenu) GetValue(DropDownProperty); }
            set { SetValue(DropDownProperty, value); }
        }

        public PlacementMode DropDownPlacementMode
        {
            get { return (PlacementMode) GetValue(DropDownPlacementModeProperty); }
            set { SetValue(DropDownPlacementModeProperty, value); }
        }

        public UIElement PlacementTarget
        {
            get { return (UIElement) GetValue(PlacementTargetProperty); }
            set { SetValue(PlacementTargetProperty, value); }
        }

        protected override void OnClick()
        {
            // With no menu assigned, a click does nothing at all.
            if (DropDown != null)
            {
                // Target and placement are set again on every click, so changes to these
                // properties take effect on the next opening.
                DropDown.PlacementTarget = PlacementTarget ?? this;
                DropDown.Placement = DropDownPlacementMode;
                DropDown.IsOpen = true;
            }
        }
    }
}
