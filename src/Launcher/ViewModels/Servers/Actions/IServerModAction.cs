namespace Launcher.ViewModels.Servers.Actions
{
    /// <summary>
    /// What the player can do about one mod of a server before joining it (load it, subscribe to it, find it, ignore it...).
    /// </summary>
    public interface IServerModAction
    {
    }
}
