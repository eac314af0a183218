/*
 * Holds only a server mod's name as an IServerModAction outside ServerModAction, so it has no
 * ServerModInfo and compares by reference.
 */
using log4net;
using Utils;

namespace Launcher.ViewModels.Servers.Actions
{
    public class ActionRequired : IServerModAction
    {
        public string ServerModName { get; private set; } 

        public ActionRequired(string serverModName)
        {
            ServerModName = serverModName;
        }
    }
}
