/*
 * Turns Steam's second counts into DateTime by adding them to DateTimeExtensions.UnixEpoch.
 */
using System;

namespace Utils.GameData.Steam
{
    /// <summary>Steam's times (seconds since 1970-01-01 UTC).</summary>
    public static class DateTimeExtension
    {
        public static DateTime FromUnixTime(long seconds)
        {
            return DateTimeExtensions.UnixEpoch.AddSeconds(seconds);
        }
    }
}
