/*
 * Turns an HTML fragment into WPF flow-content XAML in two passes. Tokenize scans the string once
 * and yields tag, attribute and text tokens. Parse folds those tokens into a tree of Node objects:
 * it tracks the innermost open element and closes unclosed p and li tags. AddBlocks and ToBlock
 * then walk the tree from the top, putting each run of inline nodes into one Paragraph and mapping
 * block tags to Paragraph, List, Section or BlockUIContainer. AddInline maps inline tags to Run,
 * Bold, Italic, Underline, Hyperlink or Span. Images and links are written only for absolute URIs,
 * and script, style, head and title content is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace HTMLConverter
{
    /// <summary>
    /// Converts the HTML of a news post into XAML of a FlowDocument (or of a Section): paragraphs, headings, lists,
    /// quotes, images, line breaks, bold/italic/underlined text and hyperlinks. Unknown tags keep their content.
    /// </summary>
    public static class HtmlToXamlConverter
    {
        /// <summary>
        /// WPF presentation namespace; every generated element is put in it so the result loads as
        /// XAML flow content.
        /// </summary>
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        /// <summary>
        /// Tags that never get children: even when written as &lt;br&gt; without a slash, Parse
        /// does not make them the open element, so the text after them becomes their sibling.
        /// </summary>
        private static readonly HashSet<string> VoidTags = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "br", "img", "hr", "meta", "link", "input", "source", "col", "area", "base", "embed", "param", "wbr" };

        /// <summary>
        /// Tags that IsBlock treats as blocks; an element holding one of these, other than directly
        /// an img, is itself a block, e.g. a span around a div.
        /// </summary>
        private static readonly HashSet<string> BlockTags = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "p", "div", "section", "article", "header", "footer", "h1", "h2", "h3", "h4", "h5", "h6", "ul", "ol", "li",
              "blockquote", "pre", "table", "tr", "td", "th", "tbody", "thead", "figure", "figcaption", "hr", "iframe" };

        /// <summary>
        /// Text inside these tags is discarded in Parse, and AddBlocks skips the elements
        /// themselves.
        /// </summary>
        private static readonly HashSet<string> IgnoredTags = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "script", "style", "head", "title" };

        /// <summary>
        /// Returns a single-line XML string whose root is a FlowDocument when asFlowDocument is
        /// true and a Section otherwise; null input is treated as empty and yields an empty root
        /// element.
        /// </summary>
        public static string ConvertHtmlToXaml(string htmlString, bool asFlowDocument)
        {
            var root = Parse(htmlString ?? "");
            var container = new XElement(Xaml + (asFlowDocument ? "FlowDocument" : "Section"));
            AddBlocks(container, root.Children);
            // Serialises without indentation, so no whitespace is added between the generated
            // elements.
            return container.ToString(SaveOptions.DisableFormatting);
        }

        #region HTML parsing

        /// <summary>
        /// One tree node: an element when Text is null (Name holds the lowercase tag), a text node
        /// when Text is set; Parent lets Parse walk back up through the open elements.
        /// </summary>
        private class Node
        {
            public string Name;
            public string Text;
            /// <summary>
            /// Attribute names are matched ignoring case; a repeated attribute keeps its last
            /// value.
            /// </summary>
            public readonly Dictionary<string, string> Attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public readonly List<Node> Children = new List<Node>();
            public Node Parent;

            /// <summary>
            /// Returns null for a missing attribute and an empty string for one written without a
            /// value, such as a bare hidden.
            /// </summary>
            public string Attribute(string name)
            {
                string value;
                return Attributes.TryGetValue(name, out value) ? value : null;
            }
        }

        /// <summary>
        /// Lazy single-pass scanner. Each tag yields its start token with a lowercased name, then
        /// Name, EqualSign, Atom (unquoted value) or Text (quoted value) tokens for its attributes,
        /// then TagEnd or EmptyTagEnd. Text between tags yields one HTML-decoded Text token, and
        /// EOF ends the sequence. Example: &lt;a href='x'&gt;go&lt;/a&gt; gives OpeningTagStart a,
        /// Name href, EqualSign, Text x, TagEnd, Text go, ClosingTagStart a, TagEnd, EOF.
        /// </summary>
        private static IEnumerable<Tuple<HtmlTokenType, string>> Tokenize(string html)
        {
            int i = 0;
            while (i < html.Length)
            {
                // A comment runs to the next '-->', or to the end of input if it is never closed;
                // it becomes a Comment token, which Parse ignores.
                if (string.CompareOrdinal(html, i, "<!--", 0, 4) == 0)
                {
                    int end = html.IndexOf("-->", i + 4, StringComparison.Ordinal);
                    end = end < 0 ? html.Length : end;
                    yield return Tuple.Create(HtmlTokenType.Comment, html.Substring(i + 4, Math.Max(0, end - i - 4)));
                    // Skips past '-->'; Min keeps i in range when the comment was unclosed and end
                    // + 3 would pass the end.
                    i = Math.Min(html.Length, end + 3);
                    continue;
                }

                // Only a '<' followed by a letter, '/' or '!' opens a tag; a '<' followed by
                // anything else, as in '< 3', is left to the text branch below.
                if (html[i] == '<' && i + 1 < html.Length && (char.IsLetter(html[i + 1]) || html[i + 1] == '/' || html[i + 1] == '!'))
                {
                    bool closing = html[i + 1] == '/';
                    int j = i + (closing ? 2 : 1);
                    int nameStart = j;
                    // The name stops at whitespace, '>' or '/', so '<br/>' yields the name br.
                    while (j < html.Length && !char.IsWhiteSpace(html[j]) && html[j] != '>' && html[j] != '/')
                        j++;
                    string name = html.Substring(nameStart, j - nameStart).ToLowerInvariant();
                    yield return Tuple.Create(closing ? HtmlTokenType.ClosingTagStart : HtmlTokenType.OpeningTagStart, name);

                    // Set after '=' so that the next bare word is yielded as a value (Atom) rather
                    // than as a new attribute Name.
                    bool afterEqualSign = false;
                    while (j < html.Length && html[j] != '>')
                    {
                        char c = html[j];
                        if (char.IsWhiteSpace(c)) { j++; continue; }
                        // A '/' directly before '>' ends the attribute scan with j on the '>',
                        // which lets the empty-tag check below see the slash.
                        if (c == '/' && j + 1 < html.Length && html[j + 1] == '>') { j++; break; }
                        if (c == '=') { yield return Tuple.Create(HtmlTokenType.EqualSign, "="); afterEqualSign = true; j++; continue; }
                        if (c == '"' || c == '\'')
                        {
                            // A quoted value runs to the next quote of the same kind; an unclosed
                            // quote takes in the rest of the input.
                            int close = html.IndexOf(c, j + 1);
                            close = close < 0 ? html.Length : close;
                            yield return Tuple.Create(HtmlTokenType.Text, WebUtility.HtmlDecode(html.Substring(j + 1, close - j - 1)));
                            j = Math.Min(html.Length, close + 1);
                            afterEqualSign = false;
                            continue;
                        }
                        int start = j;
                        // A bare word stops at whitespace, '>', '=' or a '/>' pair, so a=b splits
                        // into Name, EqualSign and Atom.
                        while (j < html.Length && !char.IsWhiteSpace(html[j]) && html[j] != '>' && html[j] != '=' && !(html[j] == '/' && j + 1 < html.Length && html[j + 1] == '>'))
                            j++;
                        if (j == start) { j++; continue; }
                        string word = html.Substring(start, j - start);
                        bool isValue = afterEqualSign;
                        afterEqualSign = false;
                        // Attribute names are lowercased; values are HTML-decoded but keep their
                        // case.
                        yield return Tuple.Create(isValue ? HtmlTokenType.Atom : HtmlTokenType.Name, isValue ? WebUtility.HtmlDecode(word) : word.ToLowerInvariant());
                    }

                    // EmptyTagEnd is yielded only when the scan stopped on a '>' right after a
                    // '/'; a tag cut off by the end of input ends with TagEnd.
                    bool empty = j > 0 && j <= html.Length && html[j - 1] == '/' && j < html.Length;
                    yield return Tuple.Create(empty ? HtmlTokenType.EmptyTagEnd : HtmlTokenType.TagEnd, "");
                    // Resumes after the '>'; Min keeps i at the end when the tag was never closed.
                    i = Math.Min(html.Length, j + 1);
                    continue;
                }

                // Text runs to the next '<', searched from i + 1, so a '<' that did not open a tag
                // stays inside the text instead of being found again at i forever.
                int next = html.IndexOf('<', i + 1);
                next = next < 0 ? html.Length : next;
                yield return Tuple.Create(HtmlTokenType.Text, WebUtility.HtmlDecode(html.Substring(i, next - i)));
                i = next;
            }
            yield return Tuple.Create(HtmlTokenType.EOF, "");
        }

        /// <summary>
        /// Builds the tree with a cursor, current, that points at the innermost open element;
        /// openingTag is the element whose attributes are being read, and attributeName is the
        /// attribute the next value belongs to. Unclosed tags stay open until the input ends, and
        /// all nodes hang below a synthetic node named root.
        /// </summary>
        private static Node Parse(string html)
        {
            var root = new Node { Name = "root" };
            var current = root;
            Node openingTag = null;
            string attributeName = null;

            foreach (var token in Tokenize(html))
            {
                switch (token.Item1)
                {
                    case HtmlTokenType.OpeningTagStart:
                        // A new p closes an open p, and a new li an open li, before it is added,
                        // so '<p>a<p>b' gives two sibling paragraphs.
                        if (AutoCloses(token.Item2))
                        {
                            var open = FindAutoClosed(current, token.Item2);
                            if (open != null)
                                current = open.Parent;
                        }
                        // The element is added at once but becomes current only at its TagEnd,
                        // after its attributes have been read.
                        openingTag = new Node { Name = token.Item2, Parent = current };
                        current.Children.Add(openingTag);
                        attributeName = null;
                        break;
                    case HtmlTokenType.Name:
                        if (openingTag != null)
                        {
                            attributeName = token.Item2;
                            // An attribute without a value keeps an empty string; a following
                            // value token overwrites it.
                            openingTag.Attributes[attributeName] = "";
                        }
                        break;
                    case HtmlTokenType.Atom:
                    case HtmlTokenType.Text:
                        // Value tokens belong to the tag being read; outside a tag they are text,
                        // which is dropped while the cursor is in script, style, head or title.
                        if (openingTag != null)
                        {
                            if (attributeName != null)
                                openingTag.Attributes[attributeName] = token.Item2;
                        }
                        else if (current.Name == null || !IgnoredTags.Contains(current.Name))
                        {
                            current.Children.Add(new Node { Text = token.Item2, Parent = current });
                        }
                        break;
                    case HtmlTokenType.TagEnd:
                    case HtmlTokenType.EmptyTagEnd:
                        // Only a non-void tag ended by a plain '>' is opened; '<br>' and '<div/>'
                        // stay childless.
                        if (openingTag != null && token.Item1 == HtmlTokenType.TagEnd && !VoidTags.Contains(openingTag.Name))
                            current = openingTag;
                        openingTag = null;
                        attributeName = null;
                        break;
                    case HtmlTokenType.ClosingTagStart:
                        // The nearest open element of that name is closed together with everything
                        // opened inside it; an end tag with no open match is ignored.
                        var toClose = FindOpen(current, token.Item2);
                        if (toClose != null)
                            current = toClose.Parent;
                        break;
                }
            }
            return root;
        }

        /// <summary>
        /// Tags whose start closes an earlier open tag of the same name.
        /// </summary>
        private static bool AutoCloses(string name)
        {
            return name == "p" || name == "li";
        }

        /// <summary>
        /// Walks from the cursor up to root for an open element of the same name. For li the walk
        /// stops at the first ul or ol, so an li inside a nested list does not close the li of the
        /// outer list.
        /// </summary>
        private static Node FindAutoClosed(Node current, string name)
        {
            for (var node = current; node != null && node.Name != "root"; node = node.Parent)
            {
                if (node.Name == name)
                    return node;
                if (name == "li" && (node.Name == "ul" || node.Name == "ol"))
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Same upward walk as FindAutoClosed but without list boundaries; root is never returned,
        /// so it can't be closed.
        /// </summary>
        private static Node FindOpen(Node current, string name)
        {
            for (var node = current; node != null && node.Name != "root"; node = node.Parent)
            {
                if (node.Name == name)
                    return node;
            }
            return null;
        }

        #endregion

        #region XAML writing

        /// <summary>
        /// A text node is never a block. An element is a block when its tag is a block tag, when it
        /// is an img, or when any child is a block. Direct img children are left out of that last
        /// test, so '&lt;a&gt;&lt;img&gt;&lt;/a&gt;' stays inline and keeps its link, while a
        /// top-level img becomes a block.
        /// </summary>
        private static bool IsBlock(Node node)
        {
            return node.Text == null && (BlockTags.Contains(node.Name) || (node.Name == "img") || node.Children.Any(t => t.Name != "img" && IsBlock(t)));
        }

        /// <summary>
        /// Adds nodes to a block container. Consecutive inline nodes share one Paragraph that is
        /// created when first needed; a block node ends it, so inline content after a block starts
        /// a new Paragraph. Example: 'a&lt;div&gt;b&lt;/div&gt;c' gives Paragraph(a), Paragraph(b),
        /// Paragraph(c).
        /// </summary>
        private static void AddBlocks(XElement container, IEnumerable<Node> nodes)
        {
            XElement paragraph = null;
            foreach (var node in nodes)
            {
                if (node.Text == null && IgnoredTags.Contains(node.Name))
                    continue;

                if (!IsBlock(node))
                {
                    // Whitespace-only text that would open a new Paragraph is dropped, so
                    // indentation between blocks creates no empty paragraphs; inside an open
                    // Paragraph it is kept as a space.
                    if (node.Text != null && paragraph == null && string.IsNullOrWhiteSpace(node.Text))
                        continue;
                    if (paragraph == null)
                    {
                        paragraph = new XElement(Xaml + "Paragraph");
                        container.Add(paragraph);
                    }
                    AddInline(paragraph, node);
                    continue;
                }

                // Reset even when ToBlock returns null, so a dropped block still separates the
                // inline runs around it.
                paragraph = null;
                var block = ToBlock(node);
                if (block != null)
                    container.Add(block);
            }
        }

        /// <summary>
        /// Maps one block element to a XAML block, or returns null when nothing would be shown.
        /// </summary>
        private static XElement ToBlock(Node node)
        {
            switch (node.Name)
            {
                case "h1": case "h2": case "h3": case "h4": case "h5": case "h6":
                    // Font size falls by 2 per heading level: h1 gives 24, h2 gives 22 and h6
                    // gives 14.
                    var heading = new XElement(Xaml + "Paragraph", new XAttribute("FontWeight", "Bold"),
                        new XAttribute("FontSize", 26 - 2 * (node.Name[1] - '0')));
                    AddInlines(heading, node.Children);
                    return heading;
                case "ul":
                case "ol":
                    var list = new XElement(Xaml + "List", new XAttribute("MarkerStyle", node.Name == "ol" ? "Decimal" : "Disc"));
                    // Whitespace-only text children get no ListItem. An li child is unwrapped into
                    // its item; any other child, text or element, gets an item of its own.
                    foreach (var child in node.Children.Where(t => t.Text == null || !string.IsNullOrWhiteSpace(t.Text)))
                    {
                        var item = new XElement(Xaml + "ListItem");
                        AddBlocks(item, child.Name == "li" ? child.Children : new List<Node> { child });
                        list.Add(item);
                    }
                    return list;
                // An li with no ul or ol around it becomes a one-item List without a MarkerStyle.
                case "li":
                    var single = new XElement(Xaml + "List");
                    var listItem = new XElement(Xaml + "ListItem");
                    AddBlocks(listItem, node.Children);
                    single.Add(listItem);
                    return single;
                case "blockquote":
                    // Quotes are indented 20 units on the left and set in italics.
                    var quote = new XElement(Xaml + "Section", new XAttribute("Margin", "20,0,0,0"), new XAttribute("FontStyle", "Italic"));
                    AddBlocks(quote, node.Children);
                    return quote;
                case "hr":
                    return new XElement(Xaml + "BlockUIContainer", new XElement(Xaml + "Separator"));
                case "img":
                    var image = ToImage(node);
                    return image == null ? null : new XElement(Xaml + "BlockUIContainer", image);
                case "iframe":
                    var source = node.Attribute("src");
                    // A frame becomes a link to its absolute src, with the address as the link
                    // text; a frame without an absolute src is dropped.
                    if (!IsAbsoluteUri(source))
                        return null;
                    return new XElement(Xaml + "Paragraph", new XElement(Xaml + "Hyperlink", new XAttribute("NavigateUri", source), source));
                default:
                    // A generic element without block children becomes one Paragraph; one with
                    // block children becomes a Section of blocks. Either is dropped when nothing
                    // was added to it, e.g. '<p></p>'.
                    if (!node.Children.Any(IsBlock))
                    {
                        var paragraph = new XElement(Xaml + "Paragraph");
                        AddInlines(paragraph, node.Children);
                        return paragraph.HasElements ? paragraph : null;
                    }
                    var section = new XElement(Xaml + "Section");
                    AddBlocks(section, node.Children);
                    return section.HasElements ? section : null;
            }
        }

        private static void AddInlines(XElement container, IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
                AddInline(container, node);
        }

        /// <summary>
        /// Appends one node as inline content. Text becomes a Run with collapsed whitespace and is
        /// skipped when empty. Known formatting tags map to their XAML inline, and any other
        /// element, including a block element reached here, becomes a Span so that its content
        /// survives.
        /// </summary>
        private static void AddInline(XElement container, Node node)
        {
            if (node.Text != null)
            {
                var text = CollapseWhiteSpace(node.Text);
                if (text.Length > 0)
                    container.Add(new XElement(Xaml + "Run", text));
                return;
            }

            XElement inline;
            switch (node.Name)
            {
                case "br":
                    container.Add(new XElement(Xaml + "LineBreak"));
                    return;
                case "img":
                    var image = ToImage(node);
                    if (image != null)
                        container.Add(new XElement(Xaml + "InlineUIContainer", image));
                    return;
                case "b": case "strong":
                    inline = new XElement(Xaml + "Bold");
                    break;
                case "i": case "em":
                    inline = new XElement(Xaml + "Italic");
                    break;
                case "u":
                    inline = new XElement(Xaml + "Underline");
                    break;
                case "a":
                    var href = node.Attribute("href");
                    // A relative or missing href gives a plain Span, so the link text stays but
                    // can't be clicked.
                    inline = IsAbsoluteUri(href)
                        ? new XElement(Xaml + "Hyperlink", new XAttribute("NavigateUri", href))
                        : new XElement(Xaml + "Span");
                    break;
                default:
                    inline = new XElement(Xaml + "Span");
                    break;
            }
            AddInlines(inline, node.Children);
            container.Add(inline);
        }

        /// <summary>
        /// Returns null unless src is an absolute URI. A positive integer width becomes MaxWidth,
        /// so width='640' caps the image at 640 while Uniform stretch keeps its aspect ratio; a
        /// value such as '50%' fails TryParse and leaves the size free.
        /// </summary>
        private static XElement ToImage(Node node)
        {
            var source = node.Attribute("src");
            if (!IsAbsoluteUri(source))
                return null;
            var image = new XElement(Xaml + "Image", new XAttribute("Source", source), new XAttribute("Stretch", "Uniform"));
            int width;
            if (int.TryParse(node.Attribute("width"), out width) && width > 0)
                image.Add(new XAttribute("MaxWidth", width));
            return image;
        }

        /// <summary>
        /// Null, empty and whitespace values are rejected, as are relative addresses such as
        /// '/a.png'.
        /// </summary>
        private static bool IsAbsoluteUri(string value)
        {
            Uri uri;
            return !string.IsNullOrWhiteSpace(value) && Uri.TryCreate(value, UriKind.Absolute, out uri);
        }

        /// <summary>
        /// Replaces each run of whitespace with one space without trimming, so 'a \n\t b ' becomes
        /// 'a b ' and the spaces between adjacent Runs are kept.
        /// </summary>
        private static string CollapseWhiteSpace(string text)
        {
            var sb = new StringBuilder(text.Length);
            bool space = false;
            foreach (char c in text)
            {
                if (char.IsWhiteSpace(c))
                {
                    if (!space)
                        sb.Append(' ');
                    space = true;
                }
                else
                {
                    sb.Append(c);
                    space = false;
                }
            }
            return sb.ToString();
        }

        #endregion
    }
}
