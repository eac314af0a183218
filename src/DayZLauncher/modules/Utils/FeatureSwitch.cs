/*
 * Static switches for experimental features. Each property returns a constant true with no
 * configuration behind it, so changing a switch means editing its getter.
 */
namespace Launcher
{
    /// <summary>
    /// Provides switches for experimental features.
    /// </summary>
    public static class FeatureSwitch
    {
        public static bool IsUnitsEnabled
        {
            get { return true; }
        }

        public static bool IsAnalyticsEnabled
        {
            get { return true; }
        }

        public static bool IsSendingAnalyticsEventsEnabled
        {
            get { return true; }
        }
    }
}
