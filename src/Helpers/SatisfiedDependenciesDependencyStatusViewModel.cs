namespace Launcher.Extensions.ViewModels
{
    /// <summary>
    /// Adds nothing to the base; only the type distinguishes this status.
    /// </summary>
    public class SatisfiedDependenciesDependencyStatusViewModel : DependencyStatusViewModel
    {
    }
}
