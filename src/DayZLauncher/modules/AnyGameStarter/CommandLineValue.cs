/*
 * Splits one command-line token into a prefix, a name and an optional value, and compares names
 * without regard to case. Parse handles raw tokens, while the constructors build values in code.
 * The two MatchName overloads let callers select tokens with or without checking the prefix.
 */
using System;
using System.Text.RegularExpressions;

namespace Launcher
{
    public class CommandLineValue
    {
        public string Prefix { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// The prefix takes the leading non-word characters, the name runs up to the first '=', and
        /// the rest is the value. For example, -mod=x gives prefix -, name mod and value x, while
        /// -window leaves the value group unmatched, so Value is null.
        /// </summary>
        private static readonly Regex Parser = new Regex(@"(?<prefix>(\W)*)?(?<name>([^=]+))(=(?<value>(.*)))?", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        public static CommandLineValue Parse(string input)
        {
            string normalized = input.Trim();
            if (normalized.StartsWith("\"") && normalized.EndsWith("\""))
            {
                // Trim removes every leading and trailing quote, so a token wrapped whole in
                // quotes parses as if it were unquoted.
                normalized = normalized.Trim('"');
            }

            var match = Parser.Match(normalized);
            return new CommandLineValue(
                match.Groups["prefix"].Value,
                match.Groups["name"].Value,
                match.Groups["value"].Success ? CleanupValue(match.Groups["value"].Value) : null);
        }

        private static string CleanupValue(string value)
        {
            // Strips one pair of surrounding quotes from the value only, so -name="a b" yields the
            // value a b.
            if (value != null && value.StartsWith("\"") && value.EndsWith("\""))
                return value.Substring(1, value.Length - 2);
            return value;
        }

        public CommandLineValue(string name, string value)
        {
            this.Prefix = null;
            this.Name = name;
            this.Value = value;
        }

        public CommandLineValue(string prefix, string name, string value)
        {
            this.Prefix = prefix;
            this.Name = name;
            this.Value = value;
        }

        /// <summary>
        /// Compares wether the received prefix and parameter name match.
        /// </summary>
        public bool MatchName(string parameterName, string prefix)
        {
            // A prefix from Parse is the matched text and may be empty, while the two-argument
            // constructor stores null. String.Equals treats those as different, so they do not
            // match each other.
            return String.Equals(Name, parameterName, StringComparison.InvariantCultureIgnoreCase)
                && String.Equals(Prefix, prefix, StringComparison.InvariantCultureIgnoreCase);
        }

        public bool MatchName(string parameterName)
        {
            return String.Equals(Name, parameterName, StringComparison.InvariantCultureIgnoreCase);
        }

    }
}
