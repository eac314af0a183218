using System;

namespace Utils
{
    public static class DateTimeExtensions
    {
        internal static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>Seconds since 1970-01-01 UTC.</summary>
        public static long ToUnixTime(this DateTime dateTime)
        {
            return (long)(dateTime.ToUniversalTime() - UnixEpoch).TotalSeconds;
        }

        /// <summary>The UTC time that lies the given seconds after 1970-01-01 UTC.</summary>
        public static DateTime FromUnixTime(this double seconds)
        {
            return UnixEpoch.AddSeconds(seconds);
        }
    }
}
