/*
 * Splits a raw command-line string into an array of argument strings.
 */
namespace Launcher
{
    public interface ICommandLineToArgsParser
    {
        string[] ParseCommandLine(string commandLine);
    }
}
