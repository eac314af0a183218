/*
 * Hands out a new LauncherNewsClient on every Create call, so callers see only the interface and
 * never the concrete client.
 */
using Launcher.Configuration;

namespace Launcher.News
{
    public class DefaultLauncherNewsClientFactory : ILauncherNewsClientFactory
    {
        public ILauncherNewsClient Create()
        {
            return new LauncherNewsClient();
        }
    }
}
