/*
 * Keeps a server-list search string in step with typed filter properties. The string is a sequence
 * of space-separated tokens: key:value pairs (quoted when the value has spaces), bare flag keys,
 * or free text. The static constructor finds the filter properties by reflection and records their
 * keys, defaults and flag status in Metadata. Setting FilterText parses the string through
 * FromString into the properties and _currentFilter, with updating set so the property setters
 * only store. Changing a property directly goes the other way: SetValue calls Update to rewrite
 * _currentFilter, then writes the rebuilt string back through FilterText.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Launcher.Steam.Servers;
using log4net;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels.Servers
{
    public class ServersFilterViewModel : ViewModel
    {
        /// <summary>
        /// Built once per filter key by the static constructor; it holds the value used when
        /// parsing and resetting, and whether the key is a bare flag.
        /// </summary>
        private class MetadataRow
        {
            public object DefaultValue { get; set; }
            public PropertyInfo PropertyInfo { get; set; }
            public bool IsFlag { get; set; }
        }

        private interface IPair
        {
            string Key { get; set; }

            string ToString();
        }

        /// <summary>
        /// One token of the filter text; HasValue is false when no value was given, so ToString
        /// prints only the key.
        /// </summary>
        private class Pair : IPair
        {
            public string Key { get; set; }

            public string Value { get; set; }

            public bool HasValue { get; set; }

            public Pair(string key)
            {
                Key = key;
                HasValue = false;
            }

            public Pair(string key, [CanBeNull] string value)
            {
                Key = key;
                Value = value;

                HasValue = value != null;
            }

            public override string ToString()
            {
                return HasValue ? Key + ":" + QuoteValue(Value) : Key;
            }

            private string QuoteValue(string value)
            {
                // Values containing a space are quoted so SplitRegex keeps them as one token; e.g.
                // key map with value a b prints map:"a b".
                return value.IndexOf(' ') > -1 ? "\"" + value + "\"" : value;
            }
        }

        private static readonly ILog Logger = LogManager.GetLogger("ServersFilterViewModel");

        private readonly List<Pair> _currentFilter = new List<Pair>();
        private string _filterText;
        private bool updating;
        private int? _customPing;
        private bool? _battlEye;
        private bool _hideEmptyServers;
        private bool _hideFullServers;
        private bool _hideMonetizedServers;
        private bool _hidePasswordedServers;
        private string _mapName;
        private string _ipAddress;
        private int? _maxPlayers;
        private int? _minPlayers;
        private string _missionName;
        private int? _ping;
        private string _serverName;
        private bool _showOfficialServersOnly;
        private bool _showOnlyServersCanConnect;

        public event EventHandler FilterStringUpdated;

        /// <summary>
        /// Splits on whitespace only where an even number of double quotes follows up to the end,
        /// i.e. outside quoted values: server:"x y" nofull splits into server:"x y" and nofull.
        /// </summary>
        private static readonly Regex SplitRegex = new Regex("\\s+(?=([^\\\"]*\\\"[^\\\"]*\\\")*[^\\\"]*$)",
            RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline |
            RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);

        private static readonly IDictionary<string, MetadataRow> Metadata =
            new Dictionary<string, MetadataRow>(StringComparer.InvariantCultureIgnoreCase);
        private PlayerDensity? _playerDensity;
        private GameTime? _gameTime;
        private bool? _thirdPersonCameraEnabled;
        private bool? _isModded;
        private bool? _weaponCrosshairEnabled;

        /// <summary>
        /// Holds the tokens that match no filter key, joined by spaces; FromString sets it.
        /// </summary>
        public string FreeText { get; set; }

        public string FilterText
        {
            get
            {
                // Both the stored text and the text rebuilt from _currentFilter are split into
                // tokens with quotes removed. If the token lists agree ignoring case, the user's
                // own spelling and spacing is returned; otherwise the rebuilt text is.
                string newText = ToString();

                var newParsed = SplitRegex.Split(_filterText ?? "")
                    .Select(t => t.Replace("\"", ""))
                    .Where(t => !string.IsNullOrWhiteSpace(t)).ToArray();

                var oldParsed = SplitRegex.Split(newText ?? "")
                    .Select(t => t.Replace("\"", ""))
                    .Where(t => !string.IsNullOrWhiteSpace(t)).ToArray();

                return newParsed.SequenceEqual(oldParsed, StringComparer.InvariantCultureIgnoreCase) ? _filterText : newText;
            }
            set
            {
                // Parsing rewrites every filter property, so each one is announced to bindings
                // again before the update event fires.
                _filterText = value;
                FromString(_filterText);

                foreach (var metadataItem in Metadata)
                {
                    NotifyPropertyChanged(metadataItem.Value.PropertyInfo.Name);
                }

                OnFilterStringUpdated();
                NotifyPropertyChanged("FilterText");
            }
        }

        [Filter("server")]
        public string ServerName
        {
            get { return _serverName; }
            set { SetValue(ref _serverName, value); }
        }

        [Filter("map")]
        public string MapName
        {
            get { return _mapName; }
            set { SetValue(ref _mapName, value); }
        }

        [Filter("ip")]
        public string IPAddress
        {
            get { return _ipAddress; }
            set { SetValue(ref _ipAddress, value); }
        }

        [Filter("mission")]
        public string MissionName
        {
            get { return _missionName; }
            set { SetValue(ref _missionName, value); }
        }

        [Filter("battleye")]
        public bool? BattlEye
        {
            get { return _battlEye; }
            set { SetValue(ref _battlEye, value); }
        }

        [Filter("ping")]
        public int? Ping
        {
            get { return _ping; }
            set { SetValue(ref _ping, value); }
        }

        /// <summary>
        /// Has no Filter attribute, so it is not in Metadata and never appears in the filter text.
        /// Setting it still rebuilds the text through SetValue.
        /// </summary>
        public int? CustomPing
        {
            get { return _customPing; }
            set { SetValue(ref _customPing, value); }
        }

        [Filter("minplayers")]
        public int? MinPlayers
        {
            get { return _minPlayers; }
            set { SetValue(ref _minPlayers, value); }
        }

        [Filter("maxplayers")]
        public int? MaxPlayers
        {
            get { return _maxPlayers; }
            set { SetValue(ref _maxPlayers, value); }
        }

        [Filter("joinable")]
        [Flag]
        public bool ShowOnlyServersCanConnect
        {
            get { return _showOnlyServersCanConnect; }
            set { SetValue(ref _showOnlyServersCanConnect, value); }
        }

        [Filter("official")]
        [Flag]
        public bool ShowOfficialServersOnly
        {
            get { return _showOfficialServersOnly; }
            set { SetValue(ref _showOfficialServersOnly, value); }
        }

        [Filter("nopassworded")]
        [Flag]
        public bool HidePasswordedServers
        {
            get { return _hidePasswordedServers; }
            set { SetValue(ref _hidePasswordedServers, value); }
        }

        [Filter("nofull")]
        [Flag]
        public bool HideFullServers
        {
            get { return _hideFullServers; }
            set { SetValue(ref _hideFullServers, value); }
        }

        [Filter("noempty")]
        [Flag]
        public bool HideEmptyServers
        {
            get { return _hideEmptyServers; }
            set { SetValue(ref _hideEmptyServers, value); }
        }

        [Filter("nomonetized")]
        [Flag]
        public bool HideMonetizedServers
        {
            get { return _hideMonetizedServers; }
            set { SetValue(ref _hideMonetizedServers, value); }
        }

        [Filter("density")]
        public PlayerDensity? PlayerDensity
        {
            get { return _playerDensity; }
            set { SetValue(ref _playerDensity, value); }
        }

        [Filter("gametime")]
        public GameTime? GameTime
        {
            get { return _gameTime; }
            set { SetValue(ref _gameTime, value); }
        }

        [Filter("modded")]
        public bool? IsModded
        {
            get { return _isModded; }
            set { SetValue(ref _isModded, value); }
        }

        [Filter("3pv")]
        public bool? ThirdPersonCameraEnabled
        {
            get { return _thirdPersonCameraEnabled; }
            set { SetValue(ref _thirdPersonCameraEnabled, value); }
        }

        [Filter("crosshair")]
        public bool? WeaponCrosshairEnabled
        {
            get { return _weaponCrosshairEnabled; }
            set { SetValue(ref _weaponCrosshairEnabled, value); }
        }

        protected override bool SetValue<T>(ref T field, T value,
            [CallerMemberName] string propertyName = null)
        {
            // While FromString runs, values are only stored. Otherwise a change rebuilds the
            // tokens with cleanup, so properties back at their default lose their token. The
            // rebuilt text is then written back through FilterText, which parses it again.
            if (updating)
            {
                return base.SetValue(ref field, value, propertyName);
            }
            else
            {
                if (base.SetValue(ref field, value, propertyName))
                {
                    Update(true);
                    FilterText = ToString();
                    return true;
                }
            }

            return false;
        }

        protected virtual void OnFilterStringUpdated()
        {
            NotifyPropertyChanged("FilterText");

            var handler = FilterStringUpdated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void Reset()
        {
            // Each assignment goes through SetValue and so rebuilds the text once per property;
            // the final empty FilterText then clears all tokens and free text.
            foreach (var metadataItem in Metadata)
            {
                metadataItem.Value.PropertyInfo.SetValue(this, metadataItem.Value.DefaultValue);
            }

            FilterText = "";
        }

        static ServersFilterViewModel()
        {
            // Collects every public instance property with a Filter attribute, keyed
            // case-insensitively by filter name. Two filter names differing only by case make Add
            // throw and the type fail to initialize.
            foreach (var item in from t in typeof(ServersFilterViewModel).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                 select new { PropertyInfo = t, FilterAttribute = t.GetCustomAttribute<FilterAttribute>(), DefaultValueAttribute = t.GetCustomAttribute<DefaultValueAttribute>(), FlagAttribute = t.GetCustomAttribute<FlagAttribute>() } into t
                                 where t.FilterAttribute != null
                                 select t)
            {
                var metaItem = new MetadataRow
                {
                    PropertyInfo = item.PropertyInfo,
                    IsFlag = item.PropertyInfo.PropertyType == typeof(bool) && (item.FlagAttribute != null)
                };
                if (item.DefaultValueAttribute != null)
                {
                    metaItem.DefaultValue = item.DefaultValueAttribute.Value;
                }
                else if (metaItem.PropertyInfo.PropertyType.IsValueType)
                {
                    metaItem.DefaultValue = Activator.CreateInstance(metaItem.PropertyInfo.PropertyType);
                }

                Metadata.Add(item.FilterAttribute.Name, metaItem);
            }
        }

        public void FromString(string input)
        {
            try
            {
                updating = true;
                // Regex.Split throws on null input; the finally block still clears updating and
                // raises the event.
                var split = SplitRegex.Split(input);
                FreeText = "";
                _currentFilter.Clear();

                // Every filter starts from its default, so keys missing from the text are cleared
                // rather than kept from an earlier parse.
                foreach (var metaItem in Metadata)
                {
                    metaItem.Value.PropertyInfo.SetValue(this, metaItem.Value.DefaultValue);
                }

                foreach (var q in split)
                {
                    var split2 = q.Split(new[] { ':' }, 2);
                    string key = split2[0];
                    string value = split2.Length > 1 ? split2[1].Trim('"') : null;
                    if (Metadata.ContainsKey(key))
                    {
                        var metaItem = Metadata[key];
                        // A flag key is set true whatever value follows it, and its token is
                        // stored without a value.
                        if (metaItem.IsFlag)
                        {
                            metaItem.PropertyInfo.SetValue(this, true);
                            _currentFilter.Add(new Pair(key));
                        }
                        else
                        {
                            var conv = GetTypeConverter(metaItem);
                            try
                            {
                                metaItem.PropertyInfo.SetValue(this, conv.ConvertFromString(value));
                            }
                            catch (Exception e)
                            {
                                // On a failed conversion the property keeps its default, but the
                                // token still goes into _currentFilter, so the typed text
                                // survives.
                                Logger.Warn("Cannot convert filter value for key " + key, e);
                            }
                            _currentFilter.Add(new Pair(key, value));
                        }
                    }
                    else
                    {
                        // Unknown tokens are kept in order for ToString, but only the part before
                        // any colon goes into FreeText.
                        _currentFilter.Add(new Pair(key, value));
                        FreeText += " " + key;
                    }
                }
            }
            finally
            {
                FreeText = (FreeText ?? "").Trim();
                updating = false;
                NotifyPropertyChanged("FreeText");
                FilterStringUpdated.Raise(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Plain and nullable bool use the launcher's own converters; every other type uses the
        /// TypeDescriptor converter for that type.
        /// </summary>
        private static TypeConverter GetTypeConverter(MetadataRow mi)
        {
            TypeConverter conv;
            if (mi.PropertyInfo.PropertyType == typeof(bool))
            {
                conv = new SpecialBooleanConverter();
            }
            else if (mi.PropertyInfo.PropertyType == typeof(bool?))
            {
                conv = new SpecialNullableBooleanConverter();
            }
            else
            {
                conv = TypeDescriptor.GetConverter(mi.PropertyInfo.PropertyType);
            }

            return conv;
        }

        /// <summary>
        /// Reconciles _currentFilter with the property values without reordering existing tokens.
        /// Tokens already present are updated in place or removed, and non-default values without a
        /// token are appended at the end.
        /// </summary>
        public void Update(bool cleanup = false)
        {
            foreach (var metaItem in Metadata)
            {
                var currentFilter = _currentFilter.FirstOrDefault(t =>
                    string.Equals(t.Key, metaItem.Key, StringComparison.InvariantCultureIgnoreCase));
                object value = metaItem.Value.PropertyInfo.GetValue(this, null);
                if (currentFilter != null)
                {
                    // A flag token is removed once its property is false; a true flag keeps its
                    // token unchanged.
                    if (metaItem.Value.IsFlag && value is bool)
                    {
                        if (!(bool)value)
                        {
                            _currentFilter.Remove(currentFilter);
                        }
                    }
                    else
                    {
                        if (!Equals(value, metaItem.Value.DefaultValue))
                        {
                            var conv = GetTypeConverter(metaItem.Value);
                            currentFilter.Value = conv.ConvertToString(value);
                        }
                        else
                        {
                            // Without cleanup, a property back at its default keeps its old token
                            // text.
                            if (cleanup)
                                _currentFilter.Remove(currentFilter);
                        }
                    }
                }
                else
                {
                    // A flag turned on here is appended with its converted value, which Form
                    // leaves out for flags.
                    if (!Equals(value, metaItem.Value.DefaultValue))
                    {
                        var conv = GetTypeConverter(metaItem.Value);
                        _currentFilter.Add(new Pair(metaItem.Key, conv.ConvertToString(value)));
                    }
                }
            }
        }

        public override string ToString()
        {
            return String.Join(" ", _currentFilter.Select(Form));
        }

        /// <summary>
        /// Flags render as the bare key even when a value was typed, e.g. nofull:yes comes back as
        /// nofull; every other token uses Pair.ToString.
        /// </summary>
        private string Form(Pair arg)
        {
            if (Metadata.ContainsKey(arg.Key))
            {
                if (Metadata[arg.Key].IsFlag)
                {
                    return arg.Key;
                }

                return arg.ToString();
            }

            return arg.ToString();
        }
    }
}
