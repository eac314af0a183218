/*
 * Enums for dependency item state and dependency load result.
 */
namespace Launcher.ViewModels
{
    public enum DependencyItemViewModelState
    {
        Ok,
        NotSubscribed,
        NotLoaded,
        Subscribed,
    }

    public enum DependencyLoadViewModelResult
    {
        None = 0,
        SubscribeAll = 1,
        /// <summary>
        /// The explicit -1 keeps this value apart from None (0) and from the positive choices.
        /// </summary>
        NothingToSolve = -1,
        IgnoreDependencies = 2,
    }
}
