/*
 * Same shape as ActionRequired: a server mod name behind IServerModAction, with reference equality
 * and no ServerModInfo.
 */
using log4net;
using Utils;

namespace Launcher.ViewModels.Servers.Actions
{
    public class EasyActionRequired : IServerModAction
    {
        public string ServerModName { get; private set; } 

        public EasyActionRequired(string serverModName)
        {
            ServerModName = serverModName;
        }
    }
}
