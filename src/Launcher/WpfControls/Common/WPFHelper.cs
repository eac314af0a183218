using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Xml;

namespace Launcher.Controls {
    public static class WPFHelper {
        /// <summary>
        /// Returns null when there is no current Application.
        /// </summary>
        public static Window GetMainWindow() {
            var app = Application.Current;

            if (app != null)
                return app.MainWindow;

            return null;
        }

        /// <summary>
        /// This method is an alternative to WPF's
        /// <see cref="VisualTreeHelper.GetParent"/> method, which also
        /// supports content elements. Do note, that for content elements,
        /// this method falls back to the logical tree of the element.
        /// </summary>
        /// <param name="child">The item to be processed.</param>
        /// <returns>The submitted item's parent, if available. Otherwise null.</returns>
        public static DependencyObject GetParentObject(DependencyObject child) {
            // VisualTreeHelper.GetParent throws for anything that is not a Visual or Visual3D.
            // Content elements are therefore resolved through ContentOperations first, then
            // through their logical parent.
            switch (child) {
                case null:
                    return null;
                case Visual _:
                case Visual3D _:
                    return VisualTreeHelper.GetParent(child);
                case ContentElement contentElement:
                    var parent = ContentOperations.GetParent(contentElement);
                    if (parent != null) return parent;

                    var fce = contentElement as FrameworkContentElement;
                    return fce?.Parent;
                default:
                    var frameworkElement = child as FrameworkElement;
                    if (frameworkElement != null) {
                        // fall back to logical tree in case the item is the root element of e.g. a DataTemplate
                        var currentParent = frameworkElement.Parent;

                        return currentParent ?? (child as FrameworkElement)?.Parent;
                    }

                    return null;
            }
        }

        /// <summary>
        /// The text is inserted as raw XAML inline content, so inline markup such as Bold is
        /// rendered. Text that is not well-formed XML or not valid XAML falls back to a plain
        /// TextBlock showing the raw string. For example, "a &amp; b" fails to parse and is shown
        /// as is.
        /// </summary>
        public static TextBlock CreateTextBlock(string text) {
            try {
                using (var reader = GetTextBlockXaml(text)) {
                    return XamlReader.Load(reader) as TextBlock;
                }
            }
            catch (System.Exception) {
                return new TextBlock { Text = text };
            }
        }

        private static XmlReader GetTextBlockXaml(string text) {
            // The default WPF namespace on the root lets inline child elements resolve as WPF
            // types.
            var xamlString = "<TextBlock xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'>" + text + "</TextBlock>";

            var doc = new XmlDocument();
            doc.LoadXml(xamlString);

            return new XmlNodeReader(doc);
        }
    }
}
