/*
 * Declares a decider from ServerRowViewModel to an IServerState.
 */
namespace Launcher.ViewModels.Servers
{
    public interface IServerStatusDecider2
    {
        IServerState GetServerState(ServerRowViewModel server);
    }
}
