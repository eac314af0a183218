/*
 * Shows developer news posts, first from the local cache and then from the server page by page,
 * and remembers which posts were read. InitializeAsync loads the cache off the UI thread, merges
 * it into NewsPosts, then downloads page 1; the two commands download the next page or page 1
 * again. Every change to NewsPosts and to the bound state runs through the UI context, since the
 * awaits resume on pool threads. SaveCache writes back the posts that came from DTOs and the grown
 * set of read ids.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using Launcher.News;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using Utils.Threading;

namespace Launcher.ViewModels
{
    /// <summary>
    /// The developer news page: shows the cached posts, downloads the news page by page and keeps which posts were read.
    /// </summary>
    internal class NewsViewModel : ViewModel, INewsViewModel
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(NewsViewModel));

        private readonly INewsCacheRepository _cacheRepository;
        private readonly ILauncherNewsClientFactory _clientFactory;
        private readonly IContext _uiContext;
        /// <summary>
        /// Ids of posts the user has read, filled from the cache and grown by SaveCache; a post met
        /// for the first time in Merge is new only if its id is missing here.
        /// </summary>
        private readonly HashSet<int> _readPostIds = new HashSet<int>();

        /// <summary>
        /// Highest page that returned posts, so the next-page command asks for _loadedPages + 1; a
        /// page that comes back empty does not raise it.
        /// </summary>
        private int _loadedPages;
        private NewsLoadButtonStates _loadingButtonState;
        private bool _isAllNewsInError;
        private bool _isAllNewsLoading;

        public NewsViewModel(INewsCacheRepository cacheRepository, ILauncherNewsClientFactory clientFactory, IContext uiContext)
        {
            _cacheRepository = cacheRepository;
            _clientFactory = clientFactory;
            _uiContext = uiContext;

            NewsPosts = new ObservableCollection<DeveloperNewsPostViewModel>();
            // Adding or removing posts can change the unread count, so bindings are told to read
            // it again.
            NewsPosts.CollectionChanged += (sender, args) => NotifyPropertyChanged("UnreadNewsPostsCount");

            // Live sorting keeps the newest post first even when PublicDateDate of a post already
            // in the list changes, not only when a post is inserted.
            var view = new ListCollectionView(NewsPosts);
            view.SortDescriptions.Add(new SortDescription("PublicDateDate", ListSortDirection.Descending));
            view.LiveSortingProperties.Add("PublicDateDate");
            view.IsLiveSorting = true;
            AllNewsView = view;

            // _loadedPages is read when the command runs, not when it is created.
            GoToNextPageCommand = new RelayCommand(async () => await LoadPageAsync(_loadedPages + 1), null);
            RecoverAllNewsCommand = new RelayCommand(async () => await LoadPageAsync(1), null);
        }

        public NewsLoadButtonStates LoadingButtonState
        {
            get { return _loadingButtonState; }
            private set { SetValue(ref _loadingButtonState, value, "LoadingButtonState"); }
        }

        public ICollectionViewLiveShaping AllNewsView { get; private set; }

        public ObservableCollection<DeveloperNewsPostViewModel> NewsPosts { get; private set; }

        public bool IsAllNewsInError
        {
            get { return _isAllNewsInError; }
            private set { SetValue(ref _isAllNewsInError, value, "IsAllNewsInError"); }
        }

        public bool IsAllNewsLoading
        {
            get { return _isAllNewsLoading; }
            private set { SetValue(ref _isAllNewsLoading, value, "IsAllNewsLoading"); }
        }

        public int PageSize
        {
            get { return 10; }
        }

        public ICommand GoToNextPageCommand { get; private set; }

        public ICommand RecoverAllNewsCommand { get; private set; }

        public int UnreadNewsPostsCount
        {
            get { return NewsPosts.Count(t => t.IsNew); }
        }

        public async Task InitializeAsync()
        {
            // ConfigureAwait(false) resumes off the UI thread, which is why the merge below goes
            // through _uiContext.
            var cache = await Task.Run(() => _cacheRepository.Load()).ConfigureAwait(false);
            _uiContext.Invoke(() =>
            {
                // A cache with null lists is treated as empty.
                _readPostIds.UnionWith(cache.ReadPostIds ?? new List<int>());
                Merge(cache.Posts ?? new List<DeveloperNewsPostDto>());
            });
            await LoadPageAsync(1).ConfigureAwait(false);
        }

        public void SaveCache()
        {
            // Posts the user has seen are added to the read ids before saving; ids already stored
            // stay, since this is a set.
            _readPostIds.UnionWith(NewsPosts.Where(t => !t.IsNew).Select(t => t.Id));
            _cacheRepository.Persist(new NewsCacheData
            {
                Posts = NewsPosts.Where(t => t.Source != null).Select(t => t.Source).ToList(),
                ReadPostIds = _readPostIds.ToList()
            });
        }

        private async Task LoadPageAsync(int page)
        {
            _uiContext.Invoke(() =>
            {
                LoadingButtonState = NewsLoadButtonStates.Loading;
                // The whole-list loading indicator shows only for page 1; a next-page load shows
                // only in the button state.
                IsAllNewsLoading = page == 1;
                IsAllNewsInError = false;
            });

            try
            {
                // A new client is made for each load, and ToList makes the download finish inside
                // Task.Run.
                var posts = await Task.Run(() => _clientFactory.Create().DownloadDevelopmentNews(page, PageSize).ToList()).ConfigureAwait(false);
                _uiContext.Invoke(() =>
                {
                    Merge(posts);
                    // An empty page 1 counts as a failure, while an empty later page only means
                    // there is nothing more.
                    if (posts.Count == 0 && page == 1)
                    {
                        // nothing came: the server is not reachable, the cached posts stay shown
                        LoadingButtonState = NewsLoadButtonStates.Error;
                        IsAllNewsInError = NewsPosts.Count == 0;
                    }
                    else
                    {
                        // With PageSize 10: page 2 returning 10 posts gives _loadedPages 2 and
                        // LoadMore; returning 4 gives 2 and NothingToLoad; page 3 returning 0
                        // keeps 2 and gives NothingToLoad.
                        _loadedPages = posts.Count > 0 ? page : _loadedPages;
                        LoadingButtonState = posts.Count < PageSize ? NewsLoadButtonStates.NothingToLoad : NewsLoadButtonStates.LoadMore;
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                _uiContext.Invoke(() =>
                {
                    LoadingButtonState = NewsLoadButtonStates.Error;
                    // The full-page error shows only when there is no post at all to show.
                    IsAllNewsInError = NewsPosts.Count == 0;
                });
            }
            finally
            {
                // Runs after success and failure alike, so the loading indicator never stays on.
                _uiContext.Invoke(() => IsAllNewsLoading = false);
            }
        }

        private void Merge(IEnumerable<DeveloperNewsPostDto> posts)
        {
            foreach (var post in posts)
            {
                try
                {
                    // Posts are matched by Id; an existing one is updated in place and keeps its
                    // IsNew flag.
                    var existing = NewsPosts.FirstOrDefault(t => t.Id == post.Id);
                    if (existing != null)
                    {
                        existing.UpdateFromDto(post);
                        continue;
                    }

                    var viewModel = DeveloperNewsPostViewModel.FromDto(post);
                    viewModel.IsNew = !_readPostIds.Contains(post.Id);
                    NewsPosts.Add(viewModel);
                }
                catch (Exception ex)
                {
                    // A post that fails to convert is skipped and the rest are still merged.
                    Logger.WarnFormat("News post {0} skipped: {1}", post.Id, ex.Message);
                }
            }
            // Needed because in-place updates do not raise CollectionChanged.
            NotifyPropertyChanged("UnreadNewsPostsCount");
        }
    }
}
