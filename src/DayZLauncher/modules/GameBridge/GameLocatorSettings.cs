/*
 * Holds the executable file names that GameLocator joins with a found folder.
 * BattlEyeExecutableName can be set only in the constructor; GameExecutableName64 can also be
 * changed later.
 */
namespace Launcher
{
    public class GameLocatorSettings
    {
        public string GameExecutableName64 { get; set; }

        public string BattlEyeExecutableName { get; private set; }

        public GameLocatorSettings(string gameExecutableName64, string battlEyeExecutableName)
        {
            GameExecutableName64 = gameExecutableName64;
            BattlEyeExecutableName = battlEyeExecutableName;
        }
    }
}
