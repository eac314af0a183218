/*
 * Holds one developer news post for display and builds its rich-text body only when the post is
 * expanded. FromDto creates an instance and UpdateFromDto copies the DTO fields, strips and
 * decodes the excerpt, maps the type string to a ReportType and parses the date. Setting
 * IsExpanded to true calls InitializeContentOfFlowDocument, which runs Start on a background STA
 * thread to turn the HTML Content into XAML in a MemoryStream, waits for its signal, then parses
 * that stream into a styled FlowDocument and wires links, buttons and mouse-wheel handling.
 * Collapsing drops the document, and the _isLoaded and IsLoading flags stop a second build while
 * one is running or done.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;
using HTMLConverter;
using Launcher.Components;
using Launcher.News;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using Utils.Web;

#endregion

namespace Launcher.ViewModels
{
    [DataContract]
    public class DeveloperNewsPostViewModel : ViewModel
    {
        /// <summary>
        /// Case-insensitive lookup from the post's type string to a ReportType, so "SITREP" and
        /// "sitrep" both give SitRep; strings not listed here are handled in GetReportType.
        /// </summary>
        private static readonly Dictionary<string, ReportType> ReportMapping = new Dictionary<string, ReportType>(StringComparer.InvariantCultureIgnoreCase) 
        {
            { "sitrep", ViewModels.ReportType.SitRep },
            { "techrep", ViewModels.ReportType.TechRep },
            { "spotrep", ViewModels.ReportType.SpotRep },
            { "oprep", ViewModels.ReportType.OpRep },
        };

        /// <summary>
        /// Holds the XAML written by Start on the worker thread; InitializeContentOfFlowDocument
        /// reads it only after the wait handle is signalled.
        /// </summary>
        private readonly NotifyingProperty _flowDocumentContentProperty = new NotifyingProperty("FlowDocumentContent", typeof(Stream), null);
        private readonly NotifyingProperty _flowDocumentProperty = new NotifyingProperty("FlowDocument", typeof(FlowDocument), null);
        private readonly NotifyingProperty _isExpandedProperty = new NotifyingProperty("IsExpanded", typeof(bool), false);
        private readonly NotifyingProperty _isLoadingProperty = new NotifyingProperty("IsLoading", typeof (bool), false);
        private readonly NotifyingProperty _isNewProperty = new NotifyingProperty("IsNew", typeof(bool), false);

        /// <summary>
        /// True once a FlowDocument has been built for the current Content; collapsing and
        /// UpdateFromDto clear it so the next expansion rebuilds the document.
        /// </summary>
        private bool _isLoaded;

        [UsedInXaml, DataMember]
        public int Id { get; set; }

        [UsedInXaml, DataMember]
        public string Title { get; set; }

        [UsedInXaml, DataMember]
        public string Excerpt { get; set; }

        [UsedInXaml, DataMember]
        public string Content { get; set; }

        [UsedInXaml, DataMember]
        public string PublicDate { get; set; }

        /// <summary>
        /// Parsed from PublicDate in UpdateFromDto and formatted by ReportedBy.
        /// </summary>
        [UsedInXaml, DataMember]
        public DateTime PublicDateDate { get; set; }

        [UsedInXaml, DataMember]
        public DeveloperNewsPostAuthorDto Author { get; set; }

        [UsedInXaml, DataMember]
        public string Url { get; set; }

        [UsedInXaml, DataMember]
        public ReportType? ReportType { get; set; }

        [UsedInXaml]
        public bool IsNew
        {
            get { return (bool)GetValue(_isNewProperty); }
            set { SetValue(_isNewProperty, value, raiseEvents: false); }
        }

        [UsedInXaml]
        public string ReportedBy
        {
            // Fills Strings.News_ReportedBy with the author's name (empty when Author is null) and
            // the date formatted for the current UI culture, falling back to the parameterless
            // ToString when there is no UI culture.
            get { return string.Format(Strings.News_ReportedBy, Author == null ? "" : Author.Name, Thread.CurrentThread.CurrentUICulture == null ? PublicDateDate.ToString() : PublicDateDate.ToString(Thread.CurrentThread.CurrentUICulture)); }
        }

        [UsedInXaml, DataMember]
        public Stream FlowDocumentContent
        {
            get { return (Stream)GetValue(_flowDocumentContentProperty); }
            set { SetValue(_flowDocumentContentProperty, value, raiseEvents: true); }
        }

        [UsedInXaml]
        public FlowDocument FlowDocument
        {
            get { return (FlowDocument)GetValue(_flowDocumentProperty); }
            set { SetValue(_flowDocumentProperty, value, raiseEvents: true); }
        }

        [UsedInXaml]
        public ICommand OpenWebUrl { get; private set; }

        public DeveloperNewsPostDto Source { get; set; }

        [UsedInXaml]
        public bool IsExpanded
        {
            get { return (bool) GetValue(_isExpandedProperty); }
            set 
            { 
                SetValue(_isExpandedProperty, value, raiseEvents: true);

                // Collapsing discards the built document and resets _isLoaded so the next
                // expansion rebuilds it; expanding starts the load and clears the new-post marker.
                if (!value) {
                    FlowDocument = null;
                    _isLoaded = false;
                } else {
                    InitializeContentOfFlowDocument();
                    IsNew = false;
                }
            }
        }

        [UsedInXaml]
        public bool IsLoading
        {
            get { return (bool)GetValue(_isLoadingProperty); }
            set { SetValue(_isLoadingProperty, value, raiseEvents: true); }
        }

        /// <summary>
        /// Private, so instances come only from FromDto; OpenWebUrl opens the post's Url through
        /// the browser helper and marks the post as no longer new.
        /// </summary>
        private DeveloperNewsPostViewModel()
        {
            OpenWebUrl = new RelayCommand(() => 
            {
                LauncherWebBrowserHelper.Default.TryOpenUrl(this.Url, "Open in web browser", "Post", this.Title);
                this.IsNew = false;
            });
        }
        
        /// <summary>
        /// Called from the IsExpanded setter and never awaited, so every exception is caught here;
        /// the guard below stops a second conversion while one is running or after one has
        /// finished.
        /// </summary>
        private async void InitializeContentOfFlowDocument()
        {
            try {
                if ((!_isLoaded) && (!IsLoading)) {
                    IsLoading = true;
                    // Start sets this handle after it finishes, whether the conversion succeeded
                    // or failed.
                    var manualWaitHandle = new ManualResetEventSlim();
                    var thread = new Thread(Start) {
                        IsBackground = true
                    };
                    // The worker is marked STA, the apartment WPF requires for threads that use
                    // its objects, and IsBackground keeps it from holding the process open on
                    // exit.
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start(Tuple.Create(this, manualWaitHandle));
                    // The blocking Wait runs on a thread-pool task so the caller's thread is not
                    // blocked; after the await the method continues on the caller's context, where
                    // the FlowDocument is created.
                    await Task.Run(() => {
                        manualWaitHandle.Wait();
                    });

                    FlowDocument newFlowDocument;

                    // Start rewound the stream to position 0; if no conversion has ever succeeded
                    // the stream is null, the StreamReader constructor throws, and the catch below
                    // handles it.
                    StreamReader sr = new StreamReader(FlowDocumentContent);
                    newFlowDocument = (FlowDocument)XamlReader.Parse(sr.ReadToEnd());
                    newFlowDocument.Background = Brushes.Transparent;
                    // Styling is fixed: transparent background, light grey text (RGB 211,211,211),
                    // the "PuristaFamily" application resource as font (null if missing or not a
                    // FontFamily), 14 pt text on 26 pt lines, at most 800 wide.
                    newFlowDocument.Foreground = new SolidColorBrush(Color.FromRgb(211, 211, 211));
                    newFlowDocument.FontFamily = Application.Current.Resources["PuristaFamily"] as FontFamily;
                    newFlowDocument.FontSize = 14;
                    newFlowDocument.LineHeight = 26;
                    newFlowDocument.MaxPageWidth = 800;
                    newFlowDocument.PagePadding = new System.Windows.Thickness(0);
                    newFlowDocument.IsOptimalParagraphEnabled = false;
                    newFlowDocument.IsHyphenationEnabled = false;
                    newFlowDocument.ContextMenu = null;

                    // Handlers are attached before the document is published through FlowDocument,
                    // so the view never shows it unwired.
                    SubscribeToAllHyperlinks(newFlowDocument);
                    FixMouseWheelOverImage(newFlowDocument);

                    FlowDocument = newFlowDocument;
                    _isLoaded = true;
                    IsLoading = false;
                }
            } catch (Exception exc) {
                // On failure only the loading flag is cleared; _isLoaded stays false, so expanding
                // again retries the whole conversion.
                Console.WriteLine(exc);
                IsLoading = false;
            }
        }
        /// <summary>
        /// Converts the HTML content to XAML on a separate STA thread and stores it in FlowDocumentContent.
        /// </summary>
        private void Start(object state)
        {
            // The state is the tuple passed by InitializeContentOfFlowDocument: the view model to
            // fill and the handle to signal.
            var s = (Tuple<DeveloperNewsPostViewModel, ManualResetEventSlim>)state;
            var obj = s.Item1;
            try { 
                string HTML2XAML = HtmlToXamlConverter.ConvertHtmlToXaml(obj.Content, true);
                XNamespace ns = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                // The XAML is parsed and saved again without formatting into a memory stream,
                // which is rewound so the reader on the other thread starts at the beginning.
                XDocument xdoc = XDocument.Parse(HTML2XAML);
                MemoryStream stream = new MemoryStream();
                xdoc.Save(stream, SaveOptions.DisableFormatting);
                stream.Position = 0;
                obj.FlowDocumentContent = stream;
            }
            catch (Exception) { }
            // Reached after success or a swallowed failure, so the handle is always set and the
            // awaiting method always resumes.
            Dispatcher.CurrentDispatcher.InvokeShutdown();
            s.Item2.Set();
        }

        /// <summary>
        /// The only way to create an instance, as the constructor is private.
        /// </summary>
        public static DeveloperNewsPostViewModel FromDto(DeveloperNewsPostDto post)
        {
            var viewModel = new DeveloperNewsPostViewModel();
            viewModel.UpdateFromDto(post);
            return viewModel;
        }

        /// <summary>
        /// Can also refresh an existing instance; resetting _isLoaded makes the next expansion
        /// rebuild from the new Content.
        /// </summary>
        public void UpdateFromDto(DeveloperNewsPostDto post)
        {
            Id = post.Id;
            Title = post.Title;
            Content = post.Content;
            Excerpt = ExcerptDecoder(post);
            PublicDate = post.PublicDate;
            Author = post.Author;
            Url = post.Url;
            ReportType = GetReportType(post.Type);
            Source = post;

            // ParseExact requires exactly three fractional digits and a trailing Z; any other
            // shape throws FormatException to the caller after the other fields are already
            // assigned.
            PublicDateDate = DateTime.ParseExact(post.PublicDate, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);

            _isLoaded = false;
        }

        /// <summary>
        /// Strips tags, then decodes HTML entities; if decoding throws the stripped text is
        /// returned, and if stripping throws the raw excerpt is returned.
        /// </summary>
        private static string ExcerptDecoder(DeveloperNewsPostDto post)
        {
            try {
                var htmlStrippedExcerpt = HtmlStripper.StripHtml(post.Excerpt);
                try {
                    return WebUtility.HtmlDecode(htmlStrippedExcerpt);
                }
                catch (Exception) {
                    return htmlStrippedExcerpt;
                }
            }
            catch (Exception) {
                return post.Excerpt;
            }
        }

        /// <summary>
        /// Null or empty gives ReportType.None, a listed string gives its mapped value, and any
        /// other string gives the enum's zero value; null is never returned.
        /// </summary>
        private static ReportType? GetReportType(string type)
        {
            if (string.IsNullOrEmpty(type)) {
                return ViewModels.ReportType.None;
            }
            else {
                ReportType reportType;
                return ReportMapping.TryGetValue(type, out reportType) ? reportType : 0;
            }
        }

        /// <summary>
        /// Fix mouse wheel over image issue
        /// </summary>
        private void FixMouseWheelOverImage(FlowDocument flowDocument)
        {
            // Attaches the wheel handler to images and other framework elements embedded in the
            // document so the wheel over them still scrolls the enclosing view.
            var images = GetVisuals(flowDocument).OfType<Image>().ToList();
            var fe = GetVisuals(flowDocument).OfType<FrameworkElement>().ToList();

            foreach (var img in images) {
                img.MouseWheel += HandleImageOnMouseWheel;
            }
            foreach (var element in fe) {
                element.MouseWheel += HandleImageOnMouseWheel;
            }
        }
        /// <summary>
        /// Walks up from the sender's parent, taking the logical parent and falling back to the
        /// visual parent, and raises the same wheel event on the first ScrollViewer found; with
        /// none found the event is left alone.
        /// </summary>
        private void HandleImageOnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            int level = 0;
            DependencyObject depend = ((FrameworkElement)sender).Parent;
            do {
                ScrollViewer scrollViewer = depend as ScrollViewer;
                if (scrollViewer != null) {
                    level++;
                    if (level > 0) {
                        scrollViewer.RaiseEvent(e);
                        return;
                    }
                }
                depend = System.Windows.LogicalTreeHelper.GetParent(depend) ?? VisualTreeHelper.GetParent(depend);
            }
            while (depend != null);
        }
        /// <summary>
        /// Hyperlinks open their NavigateUri's absolute URI and buttons open the string in Tag;
        /// both mark the press handled, and an InvalidOperationException from an element not
        /// attached to a presentation source is ignored.
        /// </summary>
        private void SubscribeToAllHyperlinks(FlowDocument flowDocument) 
        {
            foreach (var hyperlink in GetVisuals(flowDocument).OfType<Hyperlink>().ToList()) {
                hyperlink.Tag = hyperlink.NavigateUri;
                hyperlink.PreviewMouseDown += (sender, e) => {
                    try {
                        var h = (Hyperlink)sender;
                        if (!string.IsNullOrWhiteSpace(h.NavigateUri.AbsoluteUri)) {
                            var hyperlinkText = h.Inlines.OfType<Run>().Select(t => t.Text ?? "");
                            LauncherWebBrowserHelper.Default.TryOpenUrl(h.NavigateUri.AbsoluteUri);
                        }
                        e.Handled = true;
                    }
                    catch (InvalidOperationException) {
                        // Not attached to a PresentationSource
                    }
                };
            }

            foreach (var button in GetVisuals(flowDocument).OfType<Button>().ToList()) {
                button.PreviewMouseDown += (sender, e) => {
                    try {
                        var h = (Button)sender;
                        if (!string.IsNullOrWhiteSpace((string)h.Tag)) {
                            LauncherWebBrowserHelper.Default.TryOpenUrl((string)h.Tag);
                        }
                        e.Handled = true;
                    }
                    catch (InvalidOperationException) {
                        // Not attached to a PresentationSource
                    }
                };
            }
        }

        /// <summary>
        /// Lazy depth-first, pre-order walk of the logical tree that yields each descendant but not
        /// root and skips children that are not DependencyObjects, such as plain strings; callers
        /// call ToList before subscribing handlers.
        /// </summary>
        private static IEnumerable<DependencyObject> GetVisuals(DependencyObject root)
        {
            foreach (DependencyObject child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>()) {
                yield return child;
                foreach (DependencyObject descendants in GetVisuals(child)) {
                    yield return descendants;
                }
            }
        }
    }
}
