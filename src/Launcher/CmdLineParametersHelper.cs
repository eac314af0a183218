using System.Linq;

namespace Launcher
{
    public class CmdLineParametersHelper
    {
        public static bool ParametersContainsServerParameter(string parameters)
        {
            DayZStyleCommandLineToArgsParser splittor = new DayZStyleCommandLineToArgsParser();
            var args = splittor.ParseCommandLine(parameters).ToList();
            return args.Contains(@"-server", System.StringComparer.InvariantCultureIgnoreCase);
        }
    }
}
