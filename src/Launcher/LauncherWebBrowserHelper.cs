/*
 * Shared helper for opening links in the browser. Default is one instance created along with the
 * class. Both TryOpenUrl overloads return the result of Utils.BrowserUtils.TryOpenUrl for the
 * given uri.
 */
using log4net;

namespace Launcher
{
    public class LauncherWebBrowserHelper
    {
        private static readonly ILog Logger = Utils.LoggerUtils.CreateForCurrentClass();

        private static readonly LauncherWebBrowserHelper DefaultInstance = new LauncherWebBrowserHelper();

        public static LauncherWebBrowserHelper Default
        {
            get 
            {
                return DefaultInstance;
            }
        }

        public bool TryOpenUrl(string uri)
        {
            return Utils.BrowserUtils.TryOpenUrl(uri);
        }

        #region Analytics

        public bool TryOpenUrl(string uri, string linkText, string sourceType, string sourceMeta)
        {
            return Utils.BrowserUtils.TryOpenUrl(uri);
        }

        #endregion
    }
}
