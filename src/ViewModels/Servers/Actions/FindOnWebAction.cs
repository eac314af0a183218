/*
 * Opens a web search for a server mod's name when executed, and turns any failure to start the
 * process into a logged warning instead of an exception.
 */
using System;
using System.Diagnostics;
using log4net;
using Utils;

namespace Launcher.ViewModels.Servers.Actions
{
    public class FindOnWebAction : IServerModAction, IExecutable
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        public string ServerModName { get; set; }

        public FindOnWebAction(string serverModName)
        {
            this.ServerModName = serverModName;
        }

        public void Execute()
        {
            try
            {
                // The name is percent-escaped before it goes into the query, so "My Mod" becomes
                // q=My%20Mod.
                Process.Start($"https://www.google.com/?gws_rd=ssl#q={Uri.EscapeDataString(this.ServerModName)}");
            }
            catch (Exception x)
            {
                Logger.Warn(x);
            }
        }
    }
}
