using System;

namespace Launcher
{
    /// <summary>
    /// WPF pack URIs of the application's resource and content files.
    /// </summary>
    internal static class PackProtocol
    {
        public static Uri CreateContentFilePackUri(string path)
        {
            return new Uri("pack://application:,,," + (path.StartsWith("/") ? path : "/" + path), UriKind.Absolute);
        }
    }
}
