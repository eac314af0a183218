namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// The state of a server as seen from the player's game and mods (see DefaultServerStatusDecider2).
    /// </summary>
    public interface IServerState
    {
    }
}
