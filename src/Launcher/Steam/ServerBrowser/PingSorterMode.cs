/*
 * Lists the server-list sort modes, with None as the zero default.
 */
namespace Launcher.ViewModels.Servers
{
    public enum PingSorterMode
    {
        None, Ping, ServerName, ServerState, GameType, MissionName, MapName,
        MapGameTime, RelativeFullness, MaxPlayers, FreeSlots, CurrentPlayers, Slots
    }
}
