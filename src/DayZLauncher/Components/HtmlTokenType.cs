using System.Windows;

namespace HTMLConverter
{
    /// <summary>
    /// An attribute value arrives as Atom when unquoted and as Text when quoted, so consumers must
    /// accept both.
    /// </summary>
    internal enum HtmlTokenType
    {
        OpeningTagStart,    // "<tagname"
        ClosingTagStart,    // "</tagname"
        TagEnd,             // "/>" or ">"
        EmptyTagEnd,        // "/>"
        EqualSign,          // "="
        Name,               // either tagname or attribute name
        Atom,               // either unquoted attribute value or isolated set of symbols
        Text,               // either text between tags or quoted value of some attribute (with quotes removed)
        Comment,            // text in form "<!-- comment -->" without "<!--" and "-->"
        EOF                 // end of file is found
    }
}
