/*
 * Dependency status subtype with no members of its own, distinguished only by its type.
 */
namespace Launcher.Extensions.ViewModels
{
    public class NoDependenciesDependencyStatusViewModel : DependencyStatusViewModel
    {
    }
}
