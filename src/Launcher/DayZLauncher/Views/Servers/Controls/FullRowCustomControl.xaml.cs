/*
 * A lookless WPF control for one server row: it exposes server details, flags and commands as
 * dependency properties for a theme template to bind to, and holds no logic of its own. Each
 * property's identifier is a static field that stays unassigned until the static constructor
 * registers it, and every CLR wrapper only reads or writes through GetValue and SetValue. The
 * static constructor also points the default style key at this type, so the control's whole look
 * comes from a style keyed by FullRowCustomControl. Commands such as JoinCommand arrive through
 * bindings, and the template, not this class, invokes them.
 */
using System.Windows;
using System.Windows.Input;
using Launcher.ViewModels.Servers;

namespace Launcher.Views.Servers.Controls
{
    public class FullRowCustomControl : System.Windows.Controls.Control
    {
        /// <summary>
        /// These identifiers have no initialisers and are assigned in the static constructor, which
        /// the runtime runs before any instance is created or static member is read, so the
        /// wrappers never see an unassigned identifier.
        /// </summary>
        public static readonly DependencyProperty IsRequiredDlcMissingProperty;
        public static readonly DependencyProperty GetDlcsCommandProperty;
        public static readonly DependencyProperty IsLockedProperty;
        public static readonly DependencyProperty IsBattlEyeEnabledProperty;
        public static readonly DependencyProperty IsFavoriteProperty;
        public static readonly DependencyProperty IsPasswordedProperty;
        public static readonly DependencyProperty IsModdedProperty;
        public static readonly DependencyProperty ServerNameProperty;
        public static readonly DependencyProperty MapNameProperty;
        public static readonly DependencyProperty MissionNameProperty;
        public static readonly DependencyProperty PingProperty;
        public static readonly DependencyProperty CurrentPlayersProperty;
        public static readonly DependencyProperty MaxPlayersProperty;
        public static readonly DependencyProperty PlayersRatioProperty;
        public static readonly DependencyProperty GameTimeProperty;
        public static readonly DependencyProperty JoinCommandProperty;
        public static readonly DependencyProperty ToogleFavoritesCommandProperty;
        public static readonly DependencyProperty ServerStateProperty;
        public static readonly DependencyProperty RequiresExpansionProperty;
        public static readonly DependencyProperty IsRequiredExpansionMissingProperty;
        public static readonly DependencyProperty ServerJoinButtonModeProperty;

        /// <summary>
        /// The bool, int and float wrappers unbox the stored value; this works because each such
        /// property is registered with a non-null default of the exact type, so GetValue never
        /// returns null for them.
        /// </summary>
        public bool IsRequiredDlcMissing
        {
            get { return (bool) GetValue(IsRequiredDlcMissingProperty); }
            set { SetValue(IsRequiredDlcMissingProperty, value); }
        }

        public ICommand GetDlcsCommand
        {
            get { return (ICommand) GetValue(GetDlcsCommandProperty); }
            set { SetValue(GetDlcsCommandProperty, value); }
        }

        public bool IsLocked
        {
            get { return (bool) GetValue(IsLockedProperty); }
            set { SetValue(IsLockedProperty, value); }
        }

        public bool IsBattlEyeEnabled
        {
            get { return (bool) GetValue(IsBattlEyeEnabledProperty); }
            set { SetValue(IsBattlEyeEnabledProperty, value); }
        }

        public bool IsFavorite
        {
            get { return (bool) GetValue(IsFavoriteProperty); }
            set { SetValue(IsFavoriteProperty, value); }
        }

        public bool IsPassworded
        {
            get { return (bool) GetValue(IsPasswordedProperty); }
            set { SetValue(IsPasswordedProperty, value); }
        }

        public bool IsModded
        {
            get { return (bool) GetValue(IsModdedProperty); }
            set { SetValue(IsModdedProperty, value); }
        }

        /// <summary>
        /// String wrappers return null until a value is set, because their registered default is
        /// null.
        /// </summary>
        public string ServerName
        {
            get { return (string) GetValue(ServerNameProperty); }
            set { SetValue(ServerNameProperty, value); }
        }

        public string MapName
        {
            get { return (string) GetValue(MapNameProperty); }
            set { SetValue(MapNameProperty, value); }
        }

        public string MissionName
        {
            get { return (string) GetValue(MissionNameProperty); }
            set { SetValue(MissionNameProperty, value); }
        }

        /// <summary>
        /// Ping, CurrentPlayers and MaxPlayers default to 0, and the control places no range on
        /// them.
        /// </summary>
        public int Ping
        {
            get { return (int) GetValue(PingProperty); }
            set { SetValue(PingProperty, value); }
        }

        public int CurrentPlayers
        {
            get { return (int) GetValue(CurrentPlayersProperty); }
            set { SetValue(CurrentPlayersProperty, value); }
        }

        public int MaxPlayers
        {
            get { return (int) GetValue(MaxPlayersProperty); }
            set { SetValue(MaxPlayersProperty, value); }
        }

        /// <summary>
        /// PlayersRatio is stored separately from CurrentPlayers and MaxPlayers; nothing here
        /// derives it from them, so a binding must supply it.
        /// </summary>
        public float PlayersRatio
        {
            get { return (float) GetValue(PlayersRatioProperty); }
            set { SetValue(PlayersRatioProperty, value); }
        }

        public string GameTime
        {
            get { return (string) GetValue(GameTimeProperty); }
            set { SetValue(GameTimeProperty, value); }
        }

        /// <summary>
        /// Command properties default to null; a button bound to a null command does nothing when
        /// clicked.
        /// </summary>
        public ICommand JoinCommand
        {
            get { return (ICommand) GetValue(JoinCommandProperty); }
            set { SetValue(JoinCommandProperty, value); }
        }

        public ICommand ToogleFavoritesCommand
        {
            get { return (ICommand) GetValue(ToogleFavoritesCommandProperty); }
            set { SetValue(ToogleFavoritesCommandProperty, value); }
        }

        /// <summary>
        /// Typed as IServerState from the view-model layer, so the template can bind to the
        /// server's state object directly.
        /// </summary>
        public IServerState ServerState
        {
            get { return (IServerState) GetValue(ServerStateProperty); }
            set { SetValue(ServerStateProperty, value); }
        }

        public bool RequiresExpansion
        {
            get { return (bool) GetValue(RequiresExpansionProperty); }
            set { SetValue(RequiresExpansionProperty, value); }
        }

        public bool IsRequiredExpansionMissing
        {
            get { return (bool) GetValue(IsRequiredExpansionMissingProperty); }
            set { SetValue(IsRequiredExpansionMissingProperty, value); }
        }

        /// <summary>
        /// Unlike the other properties, this one's default is not a zero value: the static
        /// constructor registers ServerJoinButtonMode.Join.
        /// </summary>
        public ServerJoinButtonMode ServerJoinButtonMode
        {
            get { return (ServerJoinButtonMode)GetValue(ServerJoinButtonModeProperty); }
            set { SetValue(ServerJoinButtonModeProperty, value); }
        }

        /// <summary>
        /// Registers each dependency property under the name of its CLR wrapper. The string must
        /// match the wrapper name exactly, because XAML and bindings resolve the property by that
        /// name, so renaming a wrapper without its string breaks them.
        /// </summary>
        static FullRowCustomControl()
        {
            IsRequiredDlcMissingProperty = DependencyProperty.Register("IsRequiredDlcMissing",
                typeof (bool), typeof (FullRowCustomControl), new PropertyMetadata(false));
            GetDlcsCommandProperty =
                DependencyProperty.Register("GetDlcsCommand", typeof (ICommand), typeof (FullRowCustomControl),
                    new PropertyMetadata(null));
            IsLockedProperty = DependencyProperty.Register("IsLocked", typeof (bool), typeof (FullRowCustomControl),
                new PropertyMetadata(false));
            IsBattlEyeEnabledProperty = DependencyProperty.Register("IsBattlEyeEnabled", typeof (bool),
                typeof (FullRowCustomControl), new PropertyMetadata(false));
            IsFavoriteProperty = DependencyProperty.Register("IsFavorite", typeof (bool),
                typeof (FullRowCustomControl), new PropertyMetadata(false));
            IsPasswordedProperty = DependencyProperty.Register("IsPassworded", typeof (bool),
                typeof (FullRowCustomControl), new PropertyMetadata(false));
            IsModdedProperty = DependencyProperty.Register("IsModded", typeof (bool), typeof (FullRowCustomControl),
                new PropertyMetadata(false));
            ServerNameProperty = DependencyProperty.Register("ServerName", typeof (string), typeof (FullRowCustomControl),
                new PropertyMetadata(null));
            MapNameProperty =
                DependencyProperty.Register("MapName", typeof (string), typeof (FullRowCustomControl),
                    new PropertyMetadata(null));
            MissionNameProperty = DependencyProperty.Register("MissionName", typeof (string),
                typeof (FullRowCustomControl), new PropertyMetadata(null));
            PingProperty = DependencyProperty.Register("Ping", typeof (int), typeof (FullRowCustomControl),
                new PropertyMetadata(0));
            CurrentPlayersProperty = DependencyProperty.Register("CurrentPlayers", typeof (int),
                typeof (FullRowCustomControl), new PropertyMetadata(0));
            MaxPlayersProperty = DependencyProperty.Register("MaxPlayers", typeof (int), typeof (FullRowCustomControl),
                new PropertyMetadata(0));
            // The default is written 0f rather than 0: WPF rejects a default whose type differs
            // from the property type, so a boxed int here would make Register throw.
            PlayersRatioProperty = DependencyProperty.Register("PlayersRatio", typeof (float),
                typeof (FullRowCustomControl), new PropertyMetadata(0f));
            GameTimeProperty = DependencyProperty.Register("GameTime", typeof (string), typeof (FullRowCustomControl),
                new PropertyMetadata(null));
            JoinCommandProperty = DependencyProperty.Register("JoinCommand", typeof (ICommand),
                typeof (FullRowCustomControl), new PropertyMetadata(null));
            // The registered name keeps the ToogleFavoritesCommand spelling so that it matches the
            // wrapper and any XAML that binds to it.
            ToogleFavoritesCommandProperty = DependencyProperty.Register("ToogleFavoritesCommand", typeof (ICommand),
                typeof (FullRowCustomControl), new PropertyMetadata(null));
            ServerStateProperty = DependencyProperty.Register("ServerState", typeof (IServerState),
                typeof (FullRowCustomControl), new PropertyMetadata(null));

            // RequiresExpansion and IsRequiredExpansionMissing are separate flags with their own
            // defaults; neither is computed from the other.
            RequiresExpansionProperty = DependencyProperty.Register("RequiresExpansion", typeof(bool), typeof(FullRowCustomControl),
                new PropertyMetadata(false));

            IsRequiredExpansionMissingProperty = DependencyProperty.Register("IsRequiredExpansionMissing", typeof(bool), typeof(FullRowCustomControl),
                new PropertyMetadata(false));

            // A row that never receives a value reports ServerJoinButtonMode.Join.
            ServerJoinButtonModeProperty = DependencyProperty.Register("ServerJoinButtonMode", typeof(ServerJoinButtonMode), typeof(FullRowCustomControl),
                new PropertyMetadata(ServerJoinButtonMode.Join));

            // Makes WPF look up the style keyed by this type in theme resources instead of using
            // the base Control style, which supplies no template; without this line the row would
            // render nothing.
            DefaultStyleKeyProperty.OverrideMetadata(typeof (FullRowCustomControl),
                new FrameworkPropertyMetadata(typeof (FullRowCustomControl)));
        }
    }
}
