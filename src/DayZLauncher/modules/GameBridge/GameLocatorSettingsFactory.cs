/*
 * Supplies the fixed default executable names for the game and for BattlEye to GameLocator.
 */
namespace Launcher
{
    public class GameLocatorSettingsFactory : IGameLocatorSettingsFactory
    {
        public GameLocatorSettings Create()
        {
            return new GameLocatorSettings("DayZ_x64.exe", "DayZ_BE.exe");
        }
    }
}
