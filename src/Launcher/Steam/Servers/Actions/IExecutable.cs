/*
 * Declares a single parameterless Execute action for server-related actions.
 */
namespace Launcher.ViewModels.Servers.Actions
{
    public interface IExecutable
    {
        void Execute();
    }
}
