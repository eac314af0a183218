/*
 * Reads a whole config file and scans it one character at a time, tracking string state and brace
 * depth. Each statement ends at a semicolon at depth zero and becomes a key and value split at the
 * first equals sign. Text inside braces never reaches the result, and a trailing statement with no
 * semicolon is still kept.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Utils.GameData
{
    /// <summary>
    /// Reads the top-level <c>key = value;</c> entries of a game config file (mod.cpp, meta.cpp). Values are returned as
    /// written (quotes kept); comments and nested class blocks are skipped.
    /// </summary>
    public class CppReader
    {
        public IList<KeyValuePair<string, string>> Load(string path)
        {
            return Parse(File.ReadAllText(path));
        }

        /// <summary>
        /// Example: name = "A ""B"" mod"; class X { a = 1; }; gives one entry, name with value "A
        /// ""B"" mod". The nested a = 1 is dropped because depth is 1 at its semicolon.
        /// </summary>
        private static IList<KeyValuePair<string, string>> Parse(string text)
        {
            var result = new List<KeyValuePair<string, string>>();
            var statement = new StringBuilder();
            var depth = 0;
            var inString = false;
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                // Inside a string every character is kept, so braces, semicolons and slashes in
                // quotes don't end statements or start comments.
                if (inString)
                {
                    statement.Append(c);
                    if (c == '"')
                    {
                        // "" inside a string is an escaped quote
                        if (i + 1 < text.Length && text[i + 1] == '"')
                        {
                            statement.Append('"');
                            i++;
                        }
                        else
                        {
                            inString = false;
                        }
                    }
                    continue;
                }
                // The loop stops on the newline and the for loop's i++ then skips it, so the
                // newline never enters the statement.
                if (c == '/' && i + 1 < text.Length && text[i + 1] == '/')
                {
                    while (i < text.Length && text[i] != '\n') i++;
                    continue;
                }
                if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
                {
                    var end = text.IndexOf("*/", i + 2, System.StringComparison.Ordinal);
                    // Places i on the closing slash so the loop's i++ moves past it. An unclosed
                    // block comment runs to the end of the text.
                    i = end < 0 ? text.Length : end + 1;
                    continue;
                }
                switch (c)
                {
                    case '"':
                        inString = true;
                        statement.Append(c);
                        break;
                    case '{':
                        depth++;
                        break;
                    // Clearing drops the "class X" header collected before the brace, so the
                    // closing "};" adds nothing.
                    case '}':
                        depth--;
                        statement.Clear();
                        break;
                    case ';':
                        if (depth == 0) AddStatement(statement.ToString(), result);
                        statement.Clear();
                        break;
                    default:
                        if (depth == 0) statement.Append(c);
                        break;
                }
            }
            // Keeps a last statement that has no semicolon. An empty buffer is rejected in
            // AddStatement.
            AddStatement(statement.ToString(), result);
            return result;
        }

        private static void AddStatement(string statement, List<KeyValuePair<string, string>> result)
        {
            var index = statement.IndexOf('=');
            // Skips statements with no equals sign, such as forward class declarations, and ones
            // with an empty key before it.
            if (index <= 0) return;
            var key = statement.Substring(0, index).Trim();
            if (key.Length == 0 || key.StartsWith("class ")) return;
            result.Add(new KeyValuePair<string, string>(key, statement.Substring(index + 1).Trim()));
        }
    }
}
