/*
 * Declares turning a launch context and an invocation source into a parameter string.
 */
namespace Launcher.ViewModels
{
    internal interface IGameParameterProcessor
    {
        bool CanProcessMods { get; set; }
        string ProcessParameters(IGameParameterProcessorContext context, GameLauncherInvocationSource source);
    }
}
