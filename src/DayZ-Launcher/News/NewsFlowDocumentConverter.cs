/*
 * WPF binding converter that turns XAML markup, given as a string or a stream, into a FlowDocument
 * styled for the launcher's news view. After parsing, it overrides the document's look. It then
 * walks the logical tree and hooks hyperlinks and buttons so that clicks open URLs in the browser.
 * It also hooks mouse-wheel events so that scrolling over embedded elements reaches an enclosing
 * ScrollViewer. The conversion is one-way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Utils;

namespace Launcher.News
{
    [ValueConversion(typeof(string), typeof(FlowDocument))]
    public class NewsFlowDocumentConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Null, and any value that is neither a string nor a stream, yields null, so the bound
        /// viewer shows nothing. Malformed XAML, or XAML whose root isn't a FlowDocument, throws
        /// from the parse or from the cast.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Not apply if it is no value.
            if (value == null)
                return null;

            // Validate value
            if (!(value is Stream || value is string))
                return null;

            // Validate requested type.
            if (value is FlowDocument)
                return (FlowDocument)value;

            // Load xaml from string or stream
            var xaml = value as string;
            var stream = value as Stream;
            // A stream is loaded directly. Otherwise the value is the string and is parsed as
            // markup.
            var flowDocument = stream == null
                                                ? (FlowDocument)XamlReader.Parse(xaml)
                                                : (FlowDocument)XamlReader.Load(stream);

            
            // Override default stylings.
            flowDocument.Background = Brushes.Transparent;
            flowDocument.Foreground = new SolidColorBrush(Color.FromRgb(211, 211, 211));
            // The font comes from application-wide resources, so Application.Current must exist
            // when conversion runs.
            flowDocument.FontFamily = Application.Current.Resources["PuristaFamily"] as FontFamily;
            flowDocument.FontSize = 14;
            flowDocument.LineHeight = 26;
            // Limits the document's width to 800 device-independent units, with no padding around
            // the content.
            flowDocument.MaxPageWidth = 800;
            flowDocument.PagePadding = new Thickness(0);
            flowDocument.IsOptimalParagraphEnabled = false;
            flowDocument.IsHyphenationEnabled = false;
            flowDocument.ContextMenu = null;

            // Both hook passes run on the freshly built document before it goes back to the
            // binding, so they cover only the elements present at conversion time.
            SubscribeToAllHyperlinks(flowDocument);
            FixMouseWheelOverImage(flowDocument);

            // Convert to FlowDocument.
            return flowDocument;
        }

        /// <summary>
        /// Collects the targets first and subscribes afterwards. Each ToList forces one complete
        /// walk of the document, because the tree walk is lazy.
        /// </summary>
        private void FixMouseWheelOverImage(FlowDocument flowDocument)
        {
            var imageList = GetVisuals(flowDocument)
                .OfType<Image>()
                .ToList();

            var frameworkElementList = GetVisuals(flowDocument)
                .OfType<FrameworkElement>()
                .ToList();

            foreach (var image in imageList)
            {
                image.MouseWheel += HandleImageOnMouseWheel;
            }

            foreach (var frameworkElement in frameworkElementList)
            {
                frameworkElement.MouseWheel += HandleImageOnMouseWheel;
            }
        }

        /// <summary>
        /// Starts at the sender's parent and climbs through logical parents, using the visual
        /// parent where no logical one exists. It re-raises the wheel event on the first
        /// ScrollViewer it finds, so the viewer scrolls even while the pointer is over an embedded
        /// element. If no ScrollViewer is found, the walk ends at the root and the event is left
        /// untouched.
        /// </summary>
        private void HandleImageOnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            int level = 0;
            var parent = ((FrameworkElement)sender).Parent;

            do
            {
                var scrollViewerParent = parent as ScrollViewer;
                if (scrollViewerParent != null)
                {
                    level++;

                    if (level > 0)
                    {
                        scrollViewerParent.RaiseEvent(e);
                        break;
                    }
                }

                // The loop stops when both lookups return null, which is the top of the tree.
                parent = LogicalTreeHelper.GetParent(parent) ?? VisualTreeHelper.GetParent(parent);
            } while (parent != null);
        }

        /// <summary>
        /// The converter is one-way, so a binding that writes a value back gets this exception.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException("Can't convert from FromDocument.");
        }

        #endregion
        
        /// <summary>
        /// Replaces default click behaviour. Each Hyperlink opens its NavigateUri through
        /// BrowserUtils, and each Button opens the string held in its Tag. Marking the preview
        /// event handled stops the normal click processing. For a relative NavigateUri, AbsoluteUri
        /// throws InvalidOperationException; the catch absorbs it before Handled is set, so that
        /// click falls through to the default handling.
        /// </summary>
        private static void SubscribeToAllHyperlinks(FlowDocument flowDocument)
        {
            foreach (var hyperlink in GetVisuals(flowDocument).OfType<Hyperlink>().ToList())
            {
                hyperlink.Tag = hyperlink.NavigateUri;
                hyperlink.PreviewMouseDown += ((sender, e) =>
                                               {
                                                   try
                                                   {
                                                       var hyperlink1 = ((Hyperlink) sender);
                                                       if (hyperlink1.NavigateUri != null && !string.IsNullOrWhiteSpace(hyperlink1.NavigateUri.AbsoluteUri))
                                                           BrowserUtils.TryOpenUrl(hyperlink1.NavigateUri.AbsoluteUri);
                                                       e.Handled = true;
                                                   }
                                                   catch (InvalidOperationException)
                                                   {
                                                   }
                                               });
            }

            foreach (var button in GetVisuals(flowDocument).OfType<Button>().ToList())
            {
                button.PreviewMouseDown += ((sender, e) =>
                                            {
                                                try
                                                {
                                                    var navigateUri = (Button)sender;
                                                    // A null or blank Tag opens nothing, yet the event
                                                    // is still marked handled, so the button's own click
                                                    // never fires.
                                                    if (!String.IsNullOrWhiteSpace((string)navigateUri.Tag))
                                                        BrowserUtils.TryOpenUrl((string)navigateUri.Tag);
                                                    e.Handled = true;
                                                }
                                                catch (InvalidOperationException)
                                                {
                                                }
                                            });
            }
        }

        /// <summary>
        /// Walks the logical tree depth-first in pre-order and yields each DependencyObject below
        /// root, but not root itself. Children that aren't DependencyObjects, such as plain
        /// strings, are skipped, and so are elements that exist only inside control templates.
        /// </summary>
        private static IEnumerable<DependencyObject> GetVisuals(DependencyObject root)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                yield return child;
                foreach (var descendants in GetVisuals(child))
                    yield return descendants;
            }
        }
    }
}
