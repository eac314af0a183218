/*
 * Value type returned by GameLocator.GetGameExecutablePath, holding the run error, the found
 * folder and the two executable paths. ToString formats all four into a single line.
 */
namespace Launcher
{
    public struct GameLocatorResult
    {
        public RunError RunError { get; set; }

        public string GameExecutablePath64 { get; set; }

        public string BattlEyeExecutablePath { get; set; }

        public string GameFolder { get; set; }

        public override string ToString()
        {
            return string.Format(
                "RunError: {0}, GameExecutablePath64: {1}, BattlEyeExecutablePath: {2}, GameFolder: {3}",
                RunError, GameExecutablePath64, BattlEyeExecutablePath, GameFolder);
        }
    }
}
