/*
 * Declares the news list view model: paged posts with a load-button state, error and loading
 * flags, an unread count, and entry points to initialize and to save the cache.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Launcher.ViewModels
{
    public enum NewsLoadButtonStates
    {
        LoadMore,
        Loading,
        Error,
        NothingToLoad
    }

    /// <summary>Interface of the MainWindow.NewsListBox ViewModel.</summary>
    internal interface INewsViewModel
    {
        NewsLoadButtonStates LoadingButtonState { get; }

        /// <summary>
        /// Live shaping lets the view re-sort or re-filter when item properties change, not only
        /// when items are added or removed.
        /// </summary>
        ICollectionViewLiveShaping AllNewsView { get; }

        ObservableCollection<DeveloperNewsPostViewModel> NewsPosts { get; }

        bool IsAllNewsInError { get; }
        bool IsAllNewsLoading { get; }
        int PageSize { get; }

        ICommand GoToNextPageCommand { get; }
        ICommand RecoverAllNewsCommand { get; }

        int UnreadNewsPostsCount { get; }

        Task InitializeAsync();
        void SaveCache();
    }
}
