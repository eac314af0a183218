/*
 * Buckets a player count into a density level by its fraction of capacity.
 */
namespace Launcher.Steam.Servers
{
    public class PlayerDensityParser
    {
        public static PlayerDensity Parse(int currentPlayers, int maxPlayers)
        {
            // For example, 9 of 30 gives 0.3, which is Low, and 10 of 30 gives about 0.333, which
            // is Medium. When maxPlayers is 0, a count of zero or more yields NaN or infinity, so
            // every check fails and the result is Full.
            var percentage = (float)currentPlayers / maxPlayers;
            if (percentage == 0)
                return PlayerDensity.Empty;
            if (percentage < 0.33)
                return PlayerDensity.Low;
            if (percentage < 0.66)
                return PlayerDensity.Medium;
            if (percentage < 1)
                return PlayerDensity.High;
            return PlayerDensity.Full;
        }
    }
}
