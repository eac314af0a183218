/*
 * Declares loading and persisting the news cache data.
 */
namespace Launcher.ViewModels
{
    public interface INewsCacheRepository
    {
        NewsCacheData Load();
        void Persist(NewsCacheData cache);
    }
}
