/*
 * Holds the criteria for filtering the server browser list. Most properties carry FilterField
 * attributes naming one or more short field names; nullable properties use null for criteria that
 * are not set. ServerBrowserFilterConverter turns a filter into text by reading its public
 * properties.
 */
using System;
using System.Collections.Generic;

namespace Launcher.Steam.Servers
{
    public class ServerBrowserFilter
    {
        [FilterField("server")]
        public string ServerName { get; set; }
        [FilterField("map")]
        public string MapName { get; set; }
        [FilterField("ip")]
        public string IPAddress { get; set; }
        [FilterField("mission")]
        public string MissionName { get; set; }
        /// <summary>
        /// The attribute is applied twice here, so either name refers to this property.
        /// </summary>
        [FilterField("battleye")]
        [FilterField("be")]
        public bool? BattlEyeEnabled { get; set; }
        [FilterField("external")]
        public bool? External { get; set; }
        [FilterField("maxping")]
        [FilterField("ping")]
        public int? MaxPing { get; set; }
        [FilterField("minplayers")]
        public int? MinPlayers { get; set; }
        [FilterField("maxplayers")]
        public int? MaxPlayers { get; set; }
        [FilterField("joinable")]
        public bool Joinable { get; set; }
        [FilterField("hideempty")]
        [FilterField("noempty")]
        public bool HideEmpty { get; set; }
        [FilterField("hidefull")]
        [FilterField("nofull")]
        public bool HideFull { get; set; }
        [FilterField("hidemonetized")]
        [FilterField("nomonetized")]
        public bool HideMonetized { get; set; }
        /// <summary>
        /// These four properties carry no FilterField name.
        /// </summary>
        public bool OnlyOfficials { get; set; }
        public PlayerDensity? PlayerDensity { get; set; }
        public GameTime? GameTime { get; set; }
        public bool? IsModded { get; set; }

        [FilterField("camera")]
        public bool? ThirdPersonCamera { get; set; }

        [FilterField("minemptyslots")]
        public int? MinimumOfServerEmptySlots { get; set; }

        [FilterField("fullness")]
        public double? RelativeFullness { get; set; }

        [FilterField("dedicated")]
        public bool? DedicatedServer { get; set; }

        [FilterField("password")]
        public bool? PasswordRequired { get; set; }
        [FilterField("unowned")]
        public bool? UnownedContent { get; set; }
        [FilterField("mods")]
        public ModUsage? ModUsage { get; set; }
        [FilterField("modsfilter")]
        public ModFilter? ModFilter { get; set; }

        [FilterField("fullness")]
        public List<string> Mods { get; set; }

        /// <summary>
        /// Plain arrays of terms to include and exclude, with no attribute.
        /// </summary>
        public string[] FreeTextSearch { get; set; }
        public string[] FreeTextSearchExclude { get; set; }

        /// <summary>
        /// Shows only the map and mission; use ServerBrowserFilterConverter for the full set of
        /// fields.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Filter: map:{0}, mission:{1}", MapName, MissionName);
        }
    }
}
