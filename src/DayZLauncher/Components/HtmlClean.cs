/*
 * Turns HTML or bracket-markup text into plain text through an ordered chain of regex
 * replacements. Whitespace is first collapsed to spaces, block and line tags then become \r or \t,
 * remaining tags are stripped and entities are replaced, and finally runs of spaces and tabs
 * between breaks are tidied. Each step relies on the earlier ones; any exception returns the input
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Launcher.Components
{
    internal class HtmlStripper
    {
        /// <summary>
        /// Aggregate applies these pairs in the dictionary's enumeration order. If "&amp;amp;" ran
        /// first, "&amp;amp;lt;" would become "&amp;lt;" and then "&lt;".
        /// </summary>
        private static readonly Dictionary<string, string> _entities = new Dictionary<string, string> {
        { "&bull;", " * " },
        { "&lsaquo;", "<" },
        { "&rsaquo;", ">" },
        { "&trade;", "(tm)" },
        { "&frasl;", "/" },
        { "&lt;", "<" },
        { "&gt;", ">" },
        { "&copy;", "(c)" },
        { "&reg;", "(r)" },
        { "&amp;", "&" } // must be last
    };

        private static string GetRegexForOpeningTag(string tag)
        {
            return "<( )*" + tag + "([^>])*>";
        }

        private static string GetRegexForClosingTag(string tag)
        {
            return "<( )*" + tag + "([^>])*>";
        }

        public static string StripHtml(string input)
        {
            try
            {
                string text = input;
                text = text.Replace("\t", "");
                // Collapses space runs and every CR or LF into one space. The only line breaks
                // left are those created later from tags.
                text = Regex.Replace(text, @"( )+|\r|\n", " ");
                text = BlockClean(text, "head");
                // BlockClean removes each head and script block together with its content.
                text = BlockClean(text, "script");
                text = BlockClean(text, "script");
                text = Regex.Replace(text, "<( )*td([^>])*>", "\t", RegexOptions.IgnoreCase);
                // A br tag, with any spaces around it, becomes a single \r.
                text = Regex.Replace(text, "( )*</?( )*br( )*/?>( )*", "\r", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, "<( )*li( )*>", "\r-- ", RegexOptions.IgnoreCase);
                // The greedy .* removes everything from the first [thumb to the last [/thumb],
                // including any text between separate thumb blocks.
                text = Regex.Replace(text, @"(( )*\[( )*thumb[^\]]*\]).*(\[/thumb\])", "", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\[[^\]]*\]", "", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, GetRegexForOpeningTag("div"), "\r\r", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, GetRegexForOpeningTag("h(\\d)?"), "\r\r", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, GetRegexForOpeningTag("tr"), "\r\r", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, GetRegexForOpeningTag("p"), "\r\r", RegexOptions.IgnoreCase);
                // Runs after the div, h, tr and p tags have become blank lines, so only tags
                // without a layout meaning are dropped.
                text = Regex.Replace(text, "<[^>]*>", string.Empty, RegexOptions.IgnoreCase);
                text = Regex.Replace(text, " ", " ", RegexOptions.IgnoreCase);
                text = _entities.Aggregate(text, (current, i) => Regex.Replace(current, i.Key, i.Value, RegexOptions.IgnoreCase));
                text = text.Replace("\n", "\r");
                text = Regex.Replace(text, @"(\r)( )+(\r)", "\r\r", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"(\t)( )+(\t)", "\t\t", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"(\t)( )+(\r)", "\t\r", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"(\r)( )+(\t)", "\r\t", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"(\r)(\t)+(\r)", "\r\r", RegexOptions.IgnoreCase);
                // A \r followed by tabs keeps a single tab after it.
                text = Regex.Replace(text, @"(\r)(\t)+", "\r\t", RegexOptions.IgnoreCase);

                return text.Trim();
            }
            catch
            {
                return input;
            }
        }

        /// <summary>
        /// Rewrites opening tags with attributes to a bare "&lt;tag&gt;" and spaced closing tags to
        /// "&lt;/tag&gt;", then lazily removes each pair with its content. For example, "&lt;script
        /// type=x&gt;a()&lt;/ script&gt;" becomes "&lt;script&gt;a()&lt;/script&gt;" and then
        /// disappears.
        /// </summary>
        private static string BlockClean(string input, string tag)
        {
            return Regex.Replace(
                Regex.Replace(
                    Regex.Replace(input, "<( )*" + tag + "([^>])*>", "<" + tag + ">", RegexOptions.IgnoreCase | RegexOptions.Compiled),
                    "(<( )*(/)( )*" + tag + "( )*>)", "</" + tag + ">", RegexOptions.IgnoreCase | RegexOptions.Compiled),
                "(<" + tag + ">).*?(</" + tag + ">)", "", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }
    }
}
