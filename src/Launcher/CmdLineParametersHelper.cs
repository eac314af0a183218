/*
 * Tells whether a raw parameter string contains a standalone -server token. It splits the string
 * with DayZStyleCommandLineToArgsParser and compares tokens without regard to case.
 */
using System.Linq;

namespace Launcher
{
    public class CmdLineParametersHelper
    {
        public static bool ParametersContainsServerParameter(string parameters)
        {
            var args = new DayZStyleCommandLineToArgsParser().ParseCommandLine(parameters).ToList();
            // Contains compares whole tokens, so a token such as -servername does not match.
            return args.Contains(@"-server", System.StringComparer.InvariantCultureIgnoreCase);
        }
    }
}
