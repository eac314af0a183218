/*
 * Reads the first two characters as an hour: 19 or later, or 5 or earlier, is Night; anything else
 * is Day.
 */
namespace Launcher.Steam.Servers
{
    public class GameTimeEnumParser
    {
        public static GameTime Parse(string gameTime)
        {
            var time = int.Parse(gameTime.Substring(0, 2));
            if (time >= 19 || time <= 5)
            {
                return GameTime.Night;
            }
            return GameTime.Day;
        }
    }
}
