/*
 * Case and replacement helpers for strings; each returns null or empty input unchanged instead of
 * throwing.
 */
using System;
using System.Globalization;
using System.Text;

namespace Utils
{
    public static class StringExtensions
    {
        public static string UppercaseFirst(this string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            // Only the first character changes, using the current culture; "hello world" gives
            // "Hello world".
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        public static string ToTitleCase(this string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            // TextInfo.ToTitleCase leaves words in all capitals as they are, so "NASA rocks" gives
            // "NASA Rocks".
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(s);
        }

        /// <summary>Replaces every occurrence of any of the given characters with the replacement.</summary>
        public static string ReplaceAll(this string s, char[] chars, char replacement)
        {
            if (string.IsNullOrEmpty(s) || chars == null) return s;
            var sb = new StringBuilder(s);
            for (var i = 0; i < sb.Length; i++)
            {
                if (Array.IndexOf(chars, sb[i]) >= 0) sb[i] = replacement;
            }
            return sb.ToString();
        }

        /// <summary>String.Replace with a comparison type.</summary>
        public static string ReplaceString(this string s, string oldValue, string newValue, StringComparison comparison)
        {
            // An empty oldValue is rejected because IndexOf would find it at every position and
            // the loop would never advance.
            if (string.IsNullOrEmpty(s) || string.IsNullOrEmpty(oldValue)) return s;
            var sb = new StringBuilder();
            var previous = 0;
            var index = s.IndexOf(oldValue, comparison);
            // Copies the text between matches and the replacement each time; "aXbxc" with "x" to
            // "-" and OrdinalIgnoreCase gives "a-b-c".
            while (index != -1)
            {
                sb.Append(s, previous, index - previous);
                sb.Append(newValue);
                previous = index + oldValue.Length;
                index = s.IndexOf(oldValue, previous, comparison);
            }
            sb.Append(s, previous, s.Length - previous);
            return sb.ToString();
        }
    }
}
