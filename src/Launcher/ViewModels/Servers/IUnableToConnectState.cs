namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Marks a server state in which the player cannot join the server at all.
    /// </summary>
    public interface IUnableToConnectState
    {
    }
}
