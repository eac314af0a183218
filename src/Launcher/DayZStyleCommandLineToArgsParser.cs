using System.Collections.Generic;
using System.Text;

namespace Launcher
{
    /// <summary>
    /// Splits a command line the way the game reads it: arguments are separated by white space outside
    /// double quotes, and the quotes stay in the argument (<c>"-mod=@A; @B"</c> and <c>-mod="@A; @B"</c> are one
    /// argument each), so that the arguments joined by spaces give the game the same command line.
    /// </summary>
    public class DayZStyleCommandLineToArgsParser : ICommandLineToArgsParser
    {
        public string[] ParseCommandLine(string commandLine)
        {
            var args = new List<string>();
            var current = new StringBuilder();
            bool inQuotes = false;

            foreach (char c in commandLine ?? "")
            {
                if (c == '"')
                    inQuotes = !inQuotes;

                if (!inQuotes && char.IsWhiteSpace(c))
                {
                    if (current.Length > 0)
                        args.Add(current.ToString());
                    current.Clear();
                }
                else
                {
                    current.Append(c);
                }
            }

            if (current.Length > 0)
                args.Add(current.ToString());

            return args.ToArray();
        }
    }
}
