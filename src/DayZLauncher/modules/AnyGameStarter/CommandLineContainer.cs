using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utils;

namespace Launcher
{
    /// <summary>
    /// Wraps over CommandLine, provides basic operation with it.
    /// </summary>
    public class CommandLineContainer
    {
        /// <summary>
        /// The tokenizer is kept next to the trimmed raw text; Parameters is filled once in the
        /// constructor.
        /// </summary>
        private ICommandLineToArgsParser CommandLineToArgsParser { get; set; }
        private string RawParameters { get; set; }

        /// <summary>
        /// "Parsed" parameters.
        /// </summary>
        public IList<CommandLineValue> Parameters { get; private set; }

        /// <summary>
        /// Uses the DayZ-style tokenizer. Pass a parser to the other overload to change how the raw
        /// string is split.
        /// </summary>
        public CommandLineContainer(string rawParameters)
            : this(rawParameters, new DayZStyleCommandLineToArgsParser()) { }

        public CommandLineContainer(string rawParameters, ICommandLineToArgsParser parser)
        {
            CommandLineToArgsParser = parser;
            // A null raw string throws here. Surrounding whitespace is dropped before tokenizing.
            RawParameters = rawParameters.Trim();
            Parameters = new List<CommandLineValue>();

            foreach (var param in parser.ParseCommandLine(RawParameters))
            {
                // Blank tokens, such as those produced by repeated spaces, never become
                // parameters.
                if (string.IsNullOrWhiteSpace(param))
                    continue;

                Parameters.Add(CommandLineValue.Parse(param));
            }
        }

        /// <summary>
        /// Deletes all but the first item with the given parameter name.
        /// </summary>
        public void Reduce(string parameterName)
        {
            // ToList snapshots the matches, so removing from Parameters does not alter the
            // sequence still being enumerated. The first match in list order is kept. Remove drops
            // that exact instance, since CommandLineValue compares by reference.
            Parameters
                .Where(t => t.MatchName(parameterName))
                .Skip(1)
                .ToList()
                .Apply(t => Parameters.Remove(t));
        }

        /// <summary>
        /// Deletes all but the first item with the given parameter name.
        /// </summary>
        public void Reduce(string prefix, string parameterName)
        {
            // The prefix is compared case-insensitively. A null prefix does not match the empty
            // prefix that Parse produces.
            Parameters
                .Where(t => t.MatchName(parameterName, prefix))
                .Skip(1)
                .ToList()
                .Apply(t => Parameters.Remove(t));
        }

        /// <summary>
        /// Deletes ALL parameters with the name and adds one with the specified value to the end of the list.
        /// </summary>
        public void ReduceAndReplace(string parameterName, string value)
        {
            Parameters
                .Where(t => t.MatchName(parameterName))
                .ToList()
                .Apply(t => Parameters.Remove(t));
            // The replacement has a null prefix, so it renders without one and is not found by
            // lookups that pass an empty prefix.
            Parameters.Add(new CommandLineValue(parameterName, value));
        }

        /// <summary>
        /// Deletes ALL parameters with the name and adds one with the specified value to the end of the list.
        /// </summary>
        public void ReduceAndReplace(string prefix, string parameterName, string value)
        {
            Parameters
                .Where(t => t.MatchName(parameterName))
                .ToList()
                .Apply(t => Parameters.Remove(t));
            // The new item goes to the end of the list, so it renders last.
            Parameters.Add(new CommandLineValue(prefix, parameterName, value));
        }

        /// <summary>
        /// Does the container has the specified parameter?
        /// </summary>
        public bool HasParameter(string parameterName)
        {
            return Parameters.Any(t => t.MatchName(parameterName));
        }

        /// <summary>
        /// Does the container has the specified parameter?
        /// </summary>
        public bool HasParameter(string prefix, string parameterName)
        {
            return Parameters.Any(t => t.MatchName(parameterName, prefix));
        }

        /// <summary>
        /// Get all parameter values by their parameter name.
        /// </summary>
        public string[] GetValue(string parameterName)
        {
            // Returns an empty array when nothing matches. A flag given without '=' contributes a
            // null entry.
            return Parameters
                .Where(t => t.MatchName(parameterName))
                .Select(t => t.Value)
                .ToArray();
        }

        /// <summary>
        /// Get all parameter values by their parameter name.
        /// </summary>
        public string[] GetValue(string prefix, string parameterName)
        {
            return Parameters
                .Where(t => t.MatchName(parameterName, prefix))
                .Select(t => t.Value)
                .ToArray();
        }

        /// <summary>
        /// Render the command line as string back.
        /// </summary>
        /// <returns>Command line as string.</returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            foreach (var param in Parameters)
            {
                // A space in the name or value wraps the whole token in double quotes, so
                // -profiles=C:\My Games stays one token. Parse strips those outer quotes again.
                bool hasSpace = (param.Name.IndexOf(' ') > -1 || param.Value != null && param.Value.IndexOf(' ') > -1);

                if (hasSpace)
                    builder.Append("\"");

                // An empty prefix from Parse appends nothing, the same as null.
                if (param.Prefix != null)
                    builder.Append(param.Prefix);

                builder.Append(param.Name);

                // Flags without a value render bare, with no '='. An empty value still renders the
                // '='.
                if (param.Value != null)
                {
                    builder.Append("=");
                    builder.Append(param.Value);
                }

                if (hasSpace)
                    builder.Append("\"");

                builder.Append(" ");
            }

            if (builder.Length > 0)
                builder.Remove(builder.Length - 1, 1); // -1 = cut the space at the end

            return builder.ToString();
        }
    }
}
