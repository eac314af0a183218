using System.Windows;
using System.Windows.Controls;

namespace Launcher.Controls {
    /// <summary>
    ///     A custom ItemsControl that molds every item directly into a ContentControl.
    /// </summary>
    public class CustomItemsControl : ItemsControl {
        /// <summary>
        /// Every item is wrapped in a new ContentControl, including items that are already UI
        /// elements, because IsItemItsOwnContainerOverride always returns false.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride() {
            return new ContentControl();
        }

        protected override bool IsItemItsOwnContainerOverride(object item) {
            return false;
        }
    }
}
