/*
 * Holds the state of one mod row in a server's mod list: loaded and subscribed flags, a status,
 * identity and display data, and the actions offered for the mod. Loaded and subscribed each pair
 * a plain flag with a super flag that the getter ORs in, and the setters keep the pair consistent
 * and re-notify the combined property. Only properties routed through SetValue or
 * NotifyPropertyChanged raise change notifications; the plain auto-properties do not.
 */
using System.Collections.ObjectModel;
using Launcher.Extensions.Models;
using SharedResources;
using SharedResources.Mvvm;
using Launcher.ViewModels.Servers.Actions;

namespace Launcher.ViewModels.Servers {
    public class ServerModsListItemViewModel : ViewModel {
        /// <summary>
        /// Backing stores for the notifying properties below; each flag starts false, and State
        /// starts at Ok.
        /// </summary>
        private readonly NotifyingProperty<bool> IsLoadedProperty = N.Create("IsLoaded", false);
        private readonly NotifyingProperty<bool> IsSubscribedProperty = N.Create("IsSubscribed", false);
        private readonly NotifyingProperty<bool> IsSuperLoadedProperty = N.Create("IsSuperLoaded", false);
        private readonly NotifyingProperty<bool> IsSuperSubscribedProperty = N.Create("IsSuperSubscribed", false);
        private readonly NotifyingProperty<ServerModItemViewModelState> StateProperty = N.Create<ServerModItemViewModelState>("State", ServerModItemViewModelState.Ok);
        private readonly NotifyingProperty<bool> WasMissingProperty = N.Create("WasMissing", false);

        public bool IsSubscribed
        {
            // Reports true if either the plain flag or the super flag is set, so a super
            // subscription alone shows as subscribed.
            get { return GetValue(IsSubscribedProperty) || IsSuperSubscribed; }
            set {
                // Clearing only the plain flag would leave the getter true while the super flag is
                // set, so a false value that SetValue reports back as true also clears the super
                // flag.
                if (SetValue(IsSubscribedProperty, value) && !value) {
                    IsSuperSubscribed = false;
                }
            }
        }

        private bool _isSubscribable;
        public bool IsSubscribable
        {
            get { return _isSubscribable; }
            set { SetValue(ref _isSubscribable, value, "IsSubscribable"); }
        }

        public bool IsSuperSubscribed {
            get { return GetValue(IsSuperSubscribedProperty); }
            set {
                SetValue(IsSuperSubscribedProperty, value);
                // IsSubscribed is derived from this flag, so bindings on it are told to re-read
                // even though its own backing value did not change.
                NotifyPropertyChanged(IsSubscribedProperty.Name);
            }
        }

        public bool IsSuperLoaded {
            get { return GetValue(IsSuperLoadedProperty); }
            set {
                SetValue(IsSuperLoadedProperty, value);
                // The combined IsLoaded value can change with this flag, so its name is notified
                // too.
                NotifyPropertyChanged(IsLoadedProperty.Name);
            }
        }

        public bool IsLoaded {
            get { return GetValue(IsLoadedProperty) || IsSuperLoaded; }
            set {
                if (SetValue(IsLoadedProperty, value) && !value) {
                    IsSuperLoaded = false;
                }
            }
        }

        public bool WasMissing {
            get { return GetValue(WasMissingProperty); }
            set { SetValue(WasMissingProperty, value); }
        }

        public ServerModItemViewModelState State {
            get { return GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        public IAddonIdentifier Identifier { get; set; }

        public string AuthorName { get; set; }

        public string Url { get; set; }

        public ulong Size { get; set; }

        public ExtensionInfo Extension { get; set; }

        public bool IsReady { get; set; }

        public string DisplayName { get; set; }

        private bool _isSteam;
        public bool IsSteam
        {
            get { return _isSteam; }
            set { SetValue(ref _isSteam, value, "IsSteam"); }
        }

        public IServerModAction CurrentAction { get; set; }
        public ObservableCollection<IServerModAction> AvailableActions { get; private set; }

        public ServerModsListItemViewModel()
        {
            // This is the only assignment, so the collection exists from construction on and
            // callers add to it rather than replace it.
            AvailableActions = new ObservableCollection<IServerModAction>();
        }
    }
}
