/*
 * Reports whether the operating system sees any usable network connection. A true result does not
 * mean that any particular server can be reached.
 */
using System.Net.NetworkInformation;

namespace Launcher.News
{
    public static class NetworkConnectionUtility
    {
        public static bool IsNetworkConnectionUp()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
