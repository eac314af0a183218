/*
 * Tracks the servers shown in the server browser, which browser tabs each one appears on, and
 * which mods each one runs. A server is registered per tab with a view model built by the injected
 * factory. It stays in _servers until it has been removed from every tab. Mods are indexed three
 * ways: by the full published-id/short-hash pair, by short hash alone and by published id alone.
 * All shared maps are read and changed through _lock, and mods can be added or removed only for a
 * server that is already registered.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Threading;
using Launcher.Configuration;
using Launcher.ViewModels.Settings;
using Launcher.Steam.Servers;
using Utils;
using Utils.Collections;

namespace Launcher.ViewModels.Servers {
    public class ServerModRegistry {
        private readonly Func<IServerInfo, ServerRowViewModel> _viewModelFactory;
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

        /// <summary>
        /// The three mod indexes hold the same ServerRegistrationInfo objects. RegisterModCore adds
        /// the server to all three at once, so a lookup by either part of a key finds what a lookup
        /// by the full pair finds.
        /// </summary>
        private readonly HashSetDictionary<ModHashKey, ServerRegistrationInfo> _modToServer;
        private readonly HashSetDictionary<uint, ServerRegistrationInfo> _modToServerByHash;
        private readonly HashSetDictionary<ulong, ServerRegistrationInfo> _modToServerById;
        private readonly IDictionary<ServerKey, ServerRegistrationInfo> _servers;
        /// <summary>
        /// One key set per tab, all created in the constructor, so indexing by any of the six
        /// listed tabs finds a set without a missing-key check.
        /// </summary>
        private readonly IDictionary<ServerBrowserTab, HashSet<ServerKey>> _tabServers;

        public struct ModHashKey {
            public ulong PublishedId;
            public uint ShortHash;

            public ModHashKey(ulong publishedId, uint shortHash) {
                PublishedId = publishedId;
                ShortHash = shortHash;
            }
        }

        public ServerModRegistry(Func<IServerInfo, ServerRowViewModel> viewModelFactory) {
            _viewModelFactory = viewModelFactory;
            _modToServer = new HashSetDictionary<ModHashKey, ServerRegistrationInfo>();
            _modToServerById = new HashSetDictionary<ulong, ServerRegistrationInfo>();
            _modToServerByHash = new HashSetDictionary<uint, ServerRegistrationInfo>();
            _servers = new Dictionary<ServerKey, ServerRegistrationInfo>();
            _tabServers = new Dictionary<ServerBrowserTab, HashSet<ServerKey>>() {
                {ServerBrowserTab.Favorites, new HashSet<ServerKey>()},
                {ServerBrowserTab.Recent, new HashSet<ServerKey>() },
                {ServerBrowserTab.Friends, new HashSet<ServerKey>()},
                {ServerBrowserTab.Lan, new HashSet<ServerKey>()},
                {ServerBrowserTab.Official, new HashSet<ServerKey>()},
                {ServerBrowserTab.Community, new HashSet<ServerKey>()},
                
            };
        }

        /// <summary>
        /// The view model is built before the lock is taken. If the server is already known, its
        /// existing registration is kept and the new view model is not stored.
        /// </summary>
        public ServerRegistrationInfo RegisterServer(IServerInfo si, ServerBrowserTab tab) {
            var svm = _viewModelFactory(si);
            ServerKey server = svm.ServerKey;
            _lock.Write(() => {
                _tabServers[tab].Add(server);
                if (!_servers.ContainsKey(server)) {
                    _servers[server] = new ServerRegistrationInfo(server, svm);
                    
                }
                _servers[server].AddToTab(tab);
            });

            return _servers[server];
        }

        /// <summary>
        /// Returns true only when this call removed the server from its last tab and so from
        /// _servers. For example, a server on Favorites and Recent gives false when unregistered
        /// from Favorites, then true when unregistered from Recent.
        /// </summary>
        public bool UnregisterServer(ServerKey server, ServerBrowserTab tab) {
            var result = false;
            _lock.Write(() => {
                _tabServers[tab].Remove(server);
                if (_servers.ContainsKey(server)) {
                    _servers[server].RemoveFromTab(tab);
                    if (!_servers[server].IsOnAnyTab) {
                        result = _servers.Remove(server);
                    }
                }
            });
            return result;
        }

        public void RegisterMods(ServerKey server, IEnumerable<ModHashKey> mods) {
            // Existence is checked before any mod is touched, so an unknown server throws
            // InvalidOperationException and none of the mods are indexed.
            _lock.ReadUpgradable(() => {
                if (!_servers.ContainsKey(server)) {
                    throw new InvalidOperationException("Server not found in registry.");
                }

                _lock.Write(() => {
                    foreach (var mod in mods) {
                        RegisterModCore(server, mod);
                    }
                });
                
            });
        }

        /// <summary>
        /// Expects the caller to hold the write lock and the server to be in _servers.
        /// </summary>
        private void RegisterModCore(ServerKey serverKey, ModHashKey mod) {
            _servers[serverKey].AddMod(mod);
            var regInfo = _servers[serverKey];

            _modToServer.Add(mod, regInfo);
            _modToServerByHash.Add(mod.ShortHash, regInfo);
            _modToServerById.Add(mod.PublishedId, regInfo);
        }

        public IEnumerable<ServerKey> GetAllServers() {
            // The keys are copied into a new list, so callers iterate a snapshot that later
            // registrations do not alter.
            return _lock.Read(() => new List<ServerKey>(_servers.Keys));
        }

        public IEnumerable<ServerKey> GetAllServers(ServerBrowserTab tab) {
            return _lock.Read(() => new List<ServerKey>(_tabServers[tab]));
        }

        /// <summary>
        /// A key with no servers gives an empty set rather than an exception.
        /// </summary>
        public IEnumerable<ServerRegistrationInfo> GetAllServersWithMod(ModHashKey key) {
            return _lock.Read(() => _modToServer.GetSetOrEmpty(key));
        }

        public IEnumerable<ServerRegistrationInfo> GetAllServersWithModId(ulong publishedId) {
            return _lock.Read(() => _modToServerById.GetSetOrEmpty(publishedId));
        }

        public IEnumerable<ServerRegistrationInfo> GetAllServersWithModHash(uint hash) {
            return _lock.Read(() => _modToServerByHash.GetSetOrEmpty(hash));
        }

        public void UnregisterMods(ServerKey server, IEnumerable<ModHashKey> mods) {
            _lock.ReadUpgradable(() => {
                if (!_servers.ContainsKey(server)) {
                    throw new InvalidOperationException("Server not found in registry.");
                }

                _lock.Write(() => {
                    foreach (var mod in mods) {
                        UnregisterModCore(server, mod);
                    }
                });
            });
        }

        /// <summary>
        /// Same preconditions as RegisterModCore. The registration is removed from each index set
        /// keyed by the mod's pair, hash and id.
        /// </summary>
        private void UnregisterModCore(ServerKey serverKey, ModHashKey mod) {
            var regInfo = _servers[serverKey];
            regInfo.RemoveMod(mod);

            _modToServer[mod].Remove(regInfo);
            _modToServerByHash[mod.ShortHash].Remove(regInfo);
            _modToServerById[mod.PublishedId].Remove(regInfo);
        }
    }
}
