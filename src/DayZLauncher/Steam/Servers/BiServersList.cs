/*
 * Builds the sets of official, monetized and banned server keys, and refreshes the suggested-mods
 * registry, from four JSON lists. InitializeAsync awaits the loads one after another: official,
 * known mods, monetized, banned. Each load tries a cache file under the local application data
 * folder first and falls back to the web. Every load reads and rewrites the same Servers.json
 * stamp file, so running them in sequence keeps each load's stamp from being lost by the next.
 * Translate turns the address and port text into ServerKey values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Launcher.ViewModels.Servers;
using Launcher.ViewModels.Settings;
using Utils;
using Utils.IO;
using log4net;

namespace Launcher.Steam.Servers {
	public class BiServersList {
		private static readonly ILog Logger = LogManager.GetLogger("ServerBrowser.Service");
		/// <summary>
		/// The three sets are filled by InitializeAsync and handed out as they are through the ISet
		/// properties, so callers see the live sets.
		/// </summary>
		private readonly HashSet<ServerKey> _monetizedServers = new HashSet<ServerKey>();
		private readonly HashSet<ServerKey> _officialServers = new HashSet<ServerKey>();
		private readonly HashSet<ServerKey> _bannedServers = new HashSet<ServerKey>();

		public bool Initialized { get; private set; }

		public ISet<ServerKey> MonetizedServers {
			get {
				return _monetizedServers;
			}
		}

		public ISet<ServerKey> OfficialServers {
			get {
				return _officialServers;
			}
		}

		public ISet<ServerKey> BannedServers {
			get {
				return _bannedServers;
			}
		}

		public async Task InitializeAsync() {
			string launcherServerCachePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DayZ Launcher");
			string serverMetaFilePath = Path.Combine(launcherServerCachePath, "Servers.json");
			string monetizedServersCachePath = Path.Combine(launcherServerCachePath, "Servers.Monetized.json");
			string bannedServersCachePath = Path.Combine(launcherServerCachePath, "Servers.Banned.json");
			string officialServersCachePath = Path.Combine(launcherServerCachePath, "Servers.Official.json");
			string knownModsCachePath = Path.Combine(launcherServerCachePath, "Servers.KnownMods.json");

			// A null result from LoadAsync adds nothing, because Translate yields an empty
			// sequence; repeated keys collapse in the hash set.
			_officialServers.AddRange(Translate(await LoadAsync("https://www.serverlists.example/export/servers/official", officialServersCachePath, serverMetaFilePath, LoadTargetKind.OfficialServers)));
			// Known-mods failures are logged here, a WebException as a warning and anything else
			// as an error, so the monetized and banned lists still load.
			try {
				SuggestedModsRegistry.Update(await LoadKnownModsAsync(@"https://data.serverlists.example/a3data/knownmods.json", knownModsCachePath, serverMetaFilePath));
			} catch(WebException ex) {
				Logger.Warn(ex.Message);
			} catch(Exception ex) {
				Logger.Error(ex);
			}
			_monetizedServers.AddRange(Translate(await LoadAsync("https://www.serverlists.example/monetization/servers", monetizedServersCachePath, serverMetaFilePath, LoadTargetKind.MonetizedServers)));
			_bannedServers.AddRange(Translate(await LoadAsync("https://www.serverlists.example/export/servers/banned", bannedServersCachePath, serverMetaFilePath, LoadTargetKind.BannedServers)));
			Initialized = true;
		}


		/// <summary>
		/// Returns the list from the cache when its stamp is under a day old, otherwise from the
		/// web, and null when both fail. Only a web result rewrites the cache file and this kind's
		/// stamp.
		/// </summary>
		private async Task<BiServerData[]> LoadAsync(string url, string cacheFilePath, string serverMetaFilePath, LoadTargetKind kind) {
			BiServerData[] data = null;
			// The stamp file is read fresh on each call, so stamps written by earlier loads
			// survive when this call writes the file back.
			BiServersMetaData metaData = JsonSerializerHelper.DeserializeFromFile(serverMetaFilePath, new BiServersMetaData());
			DateTime lastUpdate = new DateTime(2000, 1, 1);
			switch(kind) {
				case LoadTargetKind.OfficialServers:
					lastUpdate = metaData.OfficialLastUpdate;
					break;
				case LoadTargetKind.MonetizedServers:
					lastUpdate = metaData.MonetizedLastUpdate;
					break;
				case LoadTargetKind.BannedServers:
					lastUpdate = metaData.BannedLastUpdate;
					break;
			}
			// Fresh means stamped within the last 24 hours: a stamp of 10:00 yesterday still
			// counts at 09:00 today but not at 11:00. The 2000-01-01 default is stale, so a first
			// run downloads.
			bool isCacheActual = lastUpdate >= DateTime.Now.AddDays(-1);
			bool isCacheFileExists = File.Exists(cacheFilePath);
			bool dataLoadedFromCache = false;
			if(isCacheActual && isCacheFileExists) {
				try {
					data = JsonSerializerHelper.DeserializeFromFile<BiServerData[]>(cacheFilePath);
					dataLoadedFromCache = true;
				} catch(Exception ex) {
					Logger.Error(ex);
				}
			}

			bool loadedFromWeb = false;
			if(!dataLoadedFromCache) {
				try {
					data = await GetBiServersFromWebAsync<BiServerData[]>(url);
					loadedFromWeb = true;
				} catch(Exception ex) {
					Logger.Error(ex);
				}
			}

			if(loadedFromWeb) {
				try {
					// The cache file is written before the stamp, so if the write throws, the
					// stamp isn't moved forward.
					JsonSerializerHelper.SerializeToFile(cacheFilePath, data);
					switch(kind) {
						case LoadTargetKind.OfficialServers:
							metaData.OfficialLastUpdate = DateTime.UtcNow;
							break;
						case LoadTargetKind.MonetizedServers:
							metaData.MonetizedLastUpdate = DateTime.UtcNow;
							break;
						case LoadTargetKind.BannedServers:
							metaData.BannedLastUpdate = DateTime.UtcNow;
							break;
					}
					JsonSerializerHelper.SerializeToFile(serverMetaFilePath, metaData);
				} catch(Exception ex) {
					Logger.Error(ex);
				}
			}
			return data;
		}

		/// <summary>
		/// Follows the same cache-then-web flow as LoadAsync, using the KnownModsLastUpdate stamp
		/// in the shared file.
		/// </summary>
		private async Task<IEnumerable<SuggestedModInfo>> LoadKnownModsAsync(string url, string cacheFilePath, string serverMetaFilePath) {
			SuggestedModInfo[] data = null;
			BiServersMetaData metaData = JsonSerializerHelper.DeserializeFromFile(serverMetaFilePath, new BiServersMetaData());
			DateTime lastUpdate = new DateTime(2000, 1, 1);
			lastUpdate = metaData.KnownModsLastUpdate;
			bool isCacheActual = lastUpdate >= DateTime.Now.AddDays(-1);
			bool isCacheFileExists = File.Exists(cacheFilePath);
			bool dataLoadedFromCache = false;
			if(isCacheActual && isCacheFileExists) {
				try {
					data = JsonSerializerHelper.DeserializeFromFile<SuggestedModInfo[]>(cacheFilePath);
					dataLoadedFromCache = true;
				} catch(Exception ex) {
					Logger.Error(ex);
				}
			}

			bool loadedFromWeb = false;
			if(!dataLoadedFromCache) {
				try {
					data = await GetBiServersFromWebAsync<SuggestedModInfo[]>(url);
					loadedFromWeb = true;
				} catch(Exception ex) {
					Logger.Error(ex);
				}
			}

			if(loadedFromWeb) {
				try {
					JsonSerializerHelper.SerializeToFile(cacheFilePath, data);
					metaData.KnownModsLastUpdate = DateTime.UtcNow;
					JsonSerializerHelper.SerializeToFile(serverMetaFilePath, metaData);
				} catch(Exception ex) {
					Logger.Error(ex);
				}
			}
			return data;
		}

		/// <summary>
		/// After five seconds the token calls CancelAsync. The cancelled download is caught as
		/// OperationCanceledException and rethrown as TimeoutException; other errors are logged and
		/// rethrown.
		/// </summary>
		private static async Task<T> GetBiServersFromWebAsync<T>(string url) {
			try {
				WebClient wc = new WebClient();
				var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
				cts.Token.Register(() => wc.CancelAsync());
				string response = await wc.DownloadStringTaskAsync(url);
				return JsonSerializerHelper.DeserializeFromString<T>(response);
			} catch(OperationCanceledException) {
				Logger.WarnFormat("Download for '{0}' cancelled due timeout", url);
				throw new TimeoutException();
			} catch(Exception ex) {
				Logger.Error(ex);
				throw;
			}
		}

		/// <summary>
		/// Produces keys lazily. An entry whose text doesn't parse is logged and skipped, and the
		/// rest still come through.
		/// </summary>
		private static IEnumerable<ServerKey> Translate(IEnumerable<BiServerData> rawData) {
			if(rawData == null) {
				yield break;
			}
			foreach(BiServerData server in rawData) {
				ServerKey? serverKey = null;
				try {
					byte[] addressBytes = System.Net.IPAddress.Parse(server.IpAddress).GetAddressBytes();
					Array.Reverse(addressBytes);
					uint ip = BitConverter.ToUInt32(addressBytes, 0);
					// The port must fit 0 to 65535; 70000 or non-numeric text throws, and the
					// entry is skipped.
					var port = ushort.Parse(server.Port);
					serverKey = new ServerKey(ip, port);
				} catch(Exception ex) {
					Logger.ErrorFormat("Can't add parse server '{0}': {1}", server, ex);
				}
				if(serverKey != null) {
					yield return serverKey.Value;
				}
			}
		}

		/// <summary>
		/// ip_address and port map to these properties; ToString gives the address:port text used
		/// in the parse-error log.
		/// </summary>
		[DataContract]
		public class BiServerData {
			[DataMember(Name = "ip_address")]
			public string IpAddress { get; set; }

			[DataMember(Name = "port")]
			public string Port { get; set; }

			public override string ToString() {
				return string.Format("{0}:{1}", this.IpAddress, this.Port);
			}
		}

		[DataContract]
		public class BiServersMetaData {
			/// <summary>
			/// Each stamp defaults to 2000-01-01, so a kind with no stored stamp counts as stale.
			/// </summary>
			public BiServersMetaData() {
				MonetizedLastUpdate = new DateTime(2000, 1, 1);
				BannedLastUpdate = new DateTime(2000, 1, 1);
				OfficialLastUpdate = new DateTime(2000, 1, 1);
				KnownModsLastUpdate = new DateTime(2000, 1, 1);
			}

			[DataMember(Name = "monetized_last_update")]
			public DateTime MonetizedLastUpdate { get; set; }

			[DataMember(Name = "banned_last_update")]
			public DateTime BannedLastUpdate { get; set; }

			[DataMember(Name = "official_last_update")]
			public DateTime OfficialLastUpdate { get; set; }

			[DataMember(Name = "knownmods_last_update")]
			public DateTime KnownModsLastUpdate { get; set; }
		}
	}
}
