/*
 * Opens a Workshop search for a server mod's name when executed, and logs a warning instead of
 * throwing if the process cannot start.
 */
using System;
using System.Diagnostics;
using log4net;
using Utils;

namespace Launcher.ViewModels.Servers.Actions
{
    public class FindOnWorkshopAction : IServerModAction, IExecutable
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        public string ServerModName { get; set; }

        public FindOnWorkshopAction(string serverModName)
        {
            this.ServerModName = serverModName;
        }

        public void Execute()
        {
            try
            {
                // The parameters are appended with a leading &, so
                // Configuration.Config.WorkshopUrl must already contain a query string. The name
                // is percent-escaped first.
                Process.Start($"{Configuration.Config.WorkshopUrl}&searchtext={Uri.EscapeDataString(this.ServerModName)}&browsesort=trend&section=readytouseitems&requiredtags%5B%5D=Mod");
            }
            catch (Exception x)
            {
                Logger.Warn(x);
            }
        }
    }
}
