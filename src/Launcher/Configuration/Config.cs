/*
 * Exposes launcher settings as static string properties. The settings come from the appSettings
 * object of a JSON file, loaded when the class is first used. Each property looks up its key among
 * the loaded settings and otherwise returns a default written inline. GetValue takes any key,
 * turns dots into underscores, and falls back to a second table holding the same defaults, which
 * the static constructor builds. SetValue changes the loaded settings in memory only, and later
 * reads through both paths see the change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml.Linq;

namespace Launcher.Configuration
{
	public static class Config
	{
		/// <summary>
		/// Holds settings read from the file, with names already mapped from dots to underscores.
		/// If loading failed it is an empty dictionary, so it is never null after the static
		/// constructor.
		/// </summary>
		private static readonly IDictionary<string, string> _keys;
		/// <summary>
		/// Repeats the inline property defaults. Only GetValue reads it; the properties do not.
		/// </summary>
		private static readonly IDictionary<string, string> _fallbackKeys;

		/// <summary>
		/// Properties call GetValueCore with underscore names and apply their own ?? default. A
		/// value from the file wins even when it is an empty string, because only a missing key
		/// yields null.
		/// </summary>
		public static string log4net_Config_Watch
		{
			get { return GetValueCore("log4net_Config_Watch") ?? "True"; }
		}

		public static string log4net_Config
		{
			get { return GetValueCore("log4net_Config") ?? @"Launcher\logger.xml"; }
		}

		public static string miniDumpDirName
		{
			get { return GetValueCore("miniDumpDirName") ?? "DayZ Launcher"; }
		}

		public static string TelviRixUrl
		{
			get { return GetValueCore("TelviRixUrl") ?? "https://www.studio.example/"; }
		}

		public static string DayZUrl
		{
			get { return GetValueCore("DayZUrl") ?? "https://game.example"; }
		}

		public static string WorkshopUrl
		{
			get { return GetValueCore("WorkshopUrl") ?? "http://steamcommunity.com/workshop/browse/?appid=221100"; }
		}

		public static string WorkshopWithAddonsUrl
		{
			get { return GetValueCore("WorkshopWithAddonsUrl") ?? "http://steamcommunity.com/workshop/browse?appid=221100&requiredtags[]=Addon"; }
		}

		public static string WorkshopWithModsUrl
		{
			get { return GetValueCore("WorkshopWithModsUrl") ?? "https://steamcommunity.com/app/221100/workshop/"; }
		}

		public static string SupportUrl
		{
			get { return GetValueCore("SupportUrl") ?? "https://support.studio.example/dayz"; }
		}

		public static string BiSupportUrl
		{
			get { return GetValueCore("BiSupportUrl") ?? "https://support.studio.example/"; }
		}

		public static string FeedbackUrl
		{
			get { return GetValueCore("FeedbackUrl") ?? "https://feedback.game.example"; }
		}

		public static string AddonWorkshopUrl
		{
			// {0} is a composite format placeholder that the caller fills with the item id.
			get { return GetValueCore("AddonWorkshopUrl") ?? "http://steamcommunity.com/sharedfiles/filedetails/?id={0}"; }
		}

		public static string CommunityWikiUrl
		{
			get { return GetValueCore("CommunityWikiUrl") ?? "https://community.studio.example/"; }
		}

		public static string LauncherNewsUrl
		{
			// {0} is the page number, and the row count is fixed at 10 here.
			get { return GetValueCore("LauncherNewsUrl") ?? "https://game.example/api/v1.0/launcher?rowsPerPage=10&page={0}&absolute=1"; }
		}

		public static string LauncherNewsUrlVariableCount
		{
			// {0} is the page and {1} is the rows per page, so format arguments go page first,
			// then count.
			get { return GetValueCore("LauncherNewsUrlVariableCount") ?? "https://game.example/api/v1.0/launcher?rowsPerPage={1}&page={0}&absolute=1"; }
		}

		public static string LauncherNewsPostUrl
		{
			get { return GetValueCore("LauncherNewsPostUrl") ?? "https://game.example/api/v1.0/post/{0}"; }
		}

		public static string PrerequirementsTroubleshootingUrl
		{
			get { return GetValueCore("PrerequirementsTroubleshootingUrl") ?? "http://game.example/launcher/troubleshooting"; }
		}

		public static string HwaBlockingFiles
		{
			// Holds several file names in one string, separated by semicolons.
			get { return GetValueCore("HwaBlockingFiles") ?? @"SweetFX_preset.txt;SweetFX_settings.txt;injector.ini"; }
		}

		public static string HwaBlockingDirectories
		{
			get { return GetValueCore("HwaBlockingDirectories") ?? @"SweetFX"; }
		}

		public static string ClientSettingsProvider_ServiceUri
		{
			// Defaults to an empty string rather than null, so a caller never gets null from this
			// property.
			get { return GetValueCore("ClientSettingsProvider_ServiceUri") ?? @""; }
		}

		public static string battlEyeLogPath
		{
			// The default contains an environment variable token, and this class returns it
			// unexpanded.
			get { return GetValueCore("battlEyeLogPath") ?? @"%localappdata%\BattlEye\BELauncher.log"; }
		}

		public static string BattlEyeFaqUrl
		{
			get { return GetValueCore("BattlEyeFaqUrl") ?? "http://www.battleye.com/support/faq/"; }
		}

		public static string BattlEyeSupportUrl
		{
			get { return GetValueCore("BattlEyeSupportUrl") ?? "http://www.battleye.com/support/"; }
		}

		public static string UnusualProcessExitWebpage
		{
			get { return GetValueCore("UnusualProcessExitWebpage") ?? "https://community.studio.example/wiki/DayZ_Unusual_process_exit"; }
		}

		public static string AnalyticsWikiUrl
		{
			get { return GetValueCore("AnalyticsWikiUrl") ?? "https://community.studio.example/wiki/DayZ_Analytics"; }
		}

		public static string DayZTwitterUrl
		{
			get { return GetValueCore("DayZTwitterUrl") ?? "https://twitter.com/dayzdevteam"; }
		}

		public static string DayZYouTubeUrl
		{
			get { return GetValueCore("DayZYouTubeUrl") ?? "https://www.youtube.com/DayZDevTeam"; }
		}

		public static string DayZFacebookUrl
		{
			get { return GetValueCore("DayZFacebookUrl") ?? "http://www.facebook.com/DayZDevTeam"; }
		}

		public static string DevDayZUrl
		{
			get { return GetValueCore("DevDayZUrl") ?? "https://game.example/dev-hub"; }
		}

		public static string BiAccountUrl
		{
			get { return GetValueCore("BiAccountUrl") ?? "https://account.studio.example"; }
		}

		public static string ConnectBiAccountUrl
		{
			// The default ends at "client_id=", leaving the value to be appended.
			get { return GetValueCore("ConnectBiAccountUrl") ?? "https://account.studio.example/connect/steam?client_id="; }
		}

		/// <summary>
		/// Runs once, before the first use of any member. Each step has its own catch, so a bad or
		/// missing file still leaves empty file settings and an intact fallback table, and the
		/// class never fails to initialize.
		/// </summary>
		static Config()
		{
			try
			{
				// The relative path is resolved against the process's current directory, not the
				// executable's folder.
				_keys = LoadSettings(@".\Launcher\Config.json", "appSettings");
			}
			catch
			{
				// Any failure, such as a missing file or malformed JSON, leaves no file settings,
				// so every property returns its inline default.
				_keys = new Dictionary<string, string>();
			}

			try
			{
				// Each key is added only when absent, so a repeated key keeps its first value
				// instead of throwing on Add.
				_fallbackKeys = new Dictionary<string, string>();
				if (!_fallbackKeys.ContainsKey("log4net_Config_Watch")) { _fallbackKeys.Add("log4net_Config_Watch", "True"); }
				if (!_fallbackKeys.ContainsKey("log4net_Config")) { _fallbackKeys.Add("log4net_Config", @"Launcher\logger.xml"); }
				if (!_fallbackKeys.ContainsKey("miniDumpDirName")) { _fallbackKeys.Add("miniDumpDirName", "DayZ Launcher"); }
				if (!_fallbackKeys.ContainsKey("TelviRixUrl")) { _fallbackKeys.Add("TelviRixUrl", "https://www.studio.example/"); }
				if (!_fallbackKeys.ContainsKey("DayZUrl")) { _fallbackKeys.Add("DayZUrl", @"https://game.example"); }
				if (!_fallbackKeys.ContainsKey("WorkshopUrl")) { _fallbackKeys.Add("WorkshopUrl", "http://steamcommunity.com/workshop/browse/?appid=221100"); }
				if (!_fallbackKeys.ContainsKey("WorkshopWithAddonsUrl")) { _fallbackKeys.Add("WorkshopWithAddonsUrl", "http://steamcommunity.com/workshop/browse?appid=221100&requiredtags[]=Addon"); }
				if (!_fallbackKeys.ContainsKey("WorkshopWithModsUrl")) { _fallbackKeys.Add("WorkshopWithModsUrl", "https://steamcommunity.com/app/221100/workshop/"); }
				if (!_fallbackKeys.ContainsKey("SupportUrl")) { _fallbackKeys.Add("SupportUrl", @"https://support.studio.example/dayz"); }
				if (!_fallbackKeys.ContainsKey("BiSupportUrl")) { _fallbackKeys.Add("BiSupportUrl", "https://support.studio.example/"); }
				if (!_fallbackKeys.ContainsKey("FeedbackUrl")) { _fallbackKeys.Add("FeedbackUrl", @"https://feedback.game.example"); }
				if (!_fallbackKeys.ContainsKey("AddonWorkshopUrl")) { _fallbackKeys.Add("AddonWorkshopUrl", @"http://steamcommunity.com/sharedfiles/filedetails/?id={0}"); }
				if (!_fallbackKeys.ContainsKey("CommunityWikiUrl")) { _fallbackKeys.Add("CommunityWikiUrl", @"https://community.studio.example/"); }
				if (!_fallbackKeys.ContainsKey("LauncherNewsUrl")) { _fallbackKeys.Add("LauncherNewsUrl", @"https://game.example/api/v1.0/launcher?rowsPerPage=10&page={0}&absolute=1"); }
				if (!_fallbackKeys.ContainsKey("LauncherNewsUrlVariableCount")) { _fallbackKeys.Add("LauncherNewsUrlVariableCount", @"https://game.example/api/v1.0/launcher?rowsPerPage={1}&page={0}&absolute=1"); }
				if (!_fallbackKeys.ContainsKey("LauncherNewsPostUrl")) { _fallbackKeys.Add("LauncherNewsPostUrl", @"https://game.example/api/v1.0/post/{0}"); }
				if (!_fallbackKeys.ContainsKey("PrerequirementsTroubleshootingUrl")) { _fallbackKeys.Add("PrerequirementsTroubleshootingUrl", "http://game.example/launcher/troubleshooting"); }
				if (!_fallbackKeys.ContainsKey("HwaBlockingFiles")) { _fallbackKeys.Add("HwaBlockingFiles", @"SweetFX_preset.txt;SweetFX_settings.txt;injector.ini"); }
				if (!_fallbackKeys.ContainsKey("HwaBlockingDirectories")) { _fallbackKeys.Add("HwaBlockingDirectories", @"SweetFX"); }
				if (!_fallbackKeys.ContainsKey("ClientSettingsProvider_ServiceUri")) { _fallbackKeys.Add("ClientSettingsProvider_ServiceUri", @""); }
				if (!_fallbackKeys.ContainsKey("battlEyeLogPath")) { _fallbackKeys.Add("battlEyeLogPath", @"%localappdata%\BattlEye\BELauncher.log"); }
				if (!_fallbackKeys.ContainsKey("BattlEyeFaqUrl")) { _fallbackKeys.Add("BattlEyeFaqUrl", @"http://www.battleye.com/support/faq/"); }
				if (!_fallbackKeys.ContainsKey("BattlEyeSupportUrl")) { _fallbackKeys.Add("BattlEyeSupportUrl", @"http://www.battleye.com/support/"); }
				if (!_fallbackKeys.ContainsKey("UnusualProcessExitWebpage")) { _fallbackKeys.Add("UnusualProcessExitWebpage", "https://community.studio.example/wiki/DayZ_Unusual_process_exit"); }
				if (!_fallbackKeys.ContainsKey("AnalyticsWikiUrl")) { _fallbackKeys.Add("AnalyticsWikiUrl", "https://community.studio.example/wiki/DayZ_Analytics"); }
				if (!_fallbackKeys.ContainsKey("DayZTwitterUrl")) { _fallbackKeys.Add("DayZTwitterUrl", "https://twitter.com/dayzdevteam"); }
				if (!_fallbackKeys.ContainsKey("DayZYouTubeUrl")) { _fallbackKeys.Add("DayZYouTubeUrl", "https://www.youtube.com/DayZDevTeam"); }
				if (!_fallbackKeys.ContainsKey("DayZFacebookUrl")) { _fallbackKeys.Add("DayZFacebookUrl", "http://www.facebook.com/DayZDevTeam"); }
				if (!_fallbackKeys.ContainsKey("DevDayZUrl")) { _fallbackKeys.Add("DevDayZUrl", @"https://game.example/dev-hub"); }
				if (!_fallbackKeys.ContainsKey("BiAccountUrl")) { _fallbackKeys.Add("BiAccountUrl", "https://account.studio.example"); }
				if (!_fallbackKeys.ContainsKey("ConnectBiAccountUrl")) { _fallbackKeys.Add("ConnectBiAccountUrl", "https://account.studio.example/connect/steam?client_id="); }

			}
			catch
			{
				// If building the table throws, GetValue still works but returns null for keys the
				// file lacks.
				_fallbackKeys = new Dictionary<string, string>();
			}
		}

		/// <summary>
		/// Returns null for a missing key, which lets callers chain ?? to a default. The key is
		/// used exactly as given, without mapping dots.
		/// </summary>
		private static string GetValueCore(string key)
		{
			if (!_keys.ContainsKey(key)) { return null; }

			return _keys[key];
		}

		/// <summary>
		/// Parses JSON through the XML-based JSON reader, where each object property becomes an
		/// element named after its key. Only the direct children of the named inner object are
		/// read, and a nested value becomes its concatenated text.
		/// </summary>
		private static IDictionary<string, string> LoadSettings(string path, string innerObjectName)
		{
			string json = File.ReadAllText(path);
			// The default quotas cap a string value at 8192 characters. A longer value throws, and
			// the static constructor then uses empty file settings.
			System.Xml.XmlDictionaryReader jsonReader = JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(json), new System.Xml.XmlDictionaryReaderQuotas());
			Dictionary<string, string> settings = new Dictionary<string, string>();

			var root = XElement.Load(jsonReader);
			// A blank inner name, or a file without that object, yields an empty dictionary.
			var inner = string.IsNullOrWhiteSpace(innerObjectName) ? null : root.Element(innerObjectName);
			if (inner != null)
			{
				foreach (var node in inner.Elements())
				{
					// Dots become underscores, so "log4net.Config" and "log4net_Config" are the
					// same key, and the one later in the file wins.
					var name = GetName(node.Name.LocalName);
					if (!settings.ContainsKey(name))
					{
						settings.Add(name, node.Value);
					}
					else
					{
						settings[name] = node.Value;
					}
				}
			}
			return settings;
		}

		/// <summary>
		/// Maps the key, then tries the file settings, then the fallback table, and returns null
		/// only when both lack it. For example, GetValue("log4net.Config") with no file returns
		/// "Launcher\logger.xml" from _fallbackKeys.
		/// </summary>
		public static string GetValue(string key)
		{
			string name = GetName(key);

			string value = GetValueCore(name);
			if (value == null)
			{
				if (!_fallbackKeys.ContainsKey(name)) { return null; }

				value = _fallbackKeys[name];
			}

			return value;
		}

		/// <summary>
		/// Changes only the in-memory table; nothing is written to the file. Setting null makes
		/// GetValue use the fallback and makes a property return its inline default.
		/// </summary>
		public static void SetValue(string key, string value)
		{
			key = GetName(key);
			if (!_keys.ContainsKey(key))
			{
				_keys.Add(key, value);
				return;
			}

			_keys[key] = value;
		}

		/// <summary>
		/// A null name throws here, so GetValue and SetValue need non-null keys.
		/// </summary>
		private static string GetName(string name)
		{
			return name.Replace(".", "_");
		}
	}

}
