/*
 * Marker action with no data beyond the ServerModInfo and equality it inherits from
 * ServerModAction.
 */
using log4net;
using Utils;

namespace Launcher.ViewModels.Servers.Actions
{
    public class IgnoreAction : ServerModAction
    {
    }
}
