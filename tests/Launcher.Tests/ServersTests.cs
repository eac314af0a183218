using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Launcher.Extensions;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Launcher.Steam.Servers;
using Launcher.ViewModels;
using Launcher.ViewModels.Servers;
using Launcher.ViewModels.Servers.Actions;
using SharedResources;
using SteamLayerWrap;
using Xunit;

namespace Launcher.Tests
{
    public class ServersTests
    {
        /// <summary>
        /// A browser service on fresh, unconnected wraps that expects game version 1.24.
        /// </summary>
        private static ServerBrowserService CreateServerBrowserService()
        {
            return new ServerBrowserService(new MatchmakingServiceWrap(), new ServerRulesServiceWrap(), new Version(1, 24), new ServerFavoritesServiceWrap());
        }

        /// <summary>
        /// Builds a Steam server entry whose connection port is the query port minus 24714; it
        /// reports 30 of 60 players, a password, and the tag string that the first test reads.
        /// </summary>
        private static GameServerItemWrap ServerItem(string name, uint ip, ushort queryPort)
        {
            return new GameServerItemWrap
            {
                IP = ip, QueryPort = queryPort, ConnectionPort = (ushort)(queryPort - 24714), Name = name, Map = "chernarusplus",
                GameDescription = "DayZ", Players = 30, MaxPlayers = 60, Ping = 40, ServerVersion = 124, Password = true,
                Tags = "battleye,no3rd,shard042,lqs0,etm4.000000,entm2.000000,12:30"
            };
        }

        [Fact]
        public void ServerOfAListIsReadWithItsTagsModsAndSignatures()
        {
            // Rules are applied after FromWrap, which fills only what the list entry carries.
            var info = ServerInfo.FromWrap(3, ServerItem("  DayZ Community 1 ", 0xC0000221, 27016));
            var rules = new ServerDataWrap { DlcFlags = 1 };
            rules.ModList.Add(new ServerModInfo { Name = "@CF", PublishedId = 1559212036, Hash = 77 });
            rules.SignatureList.Add("cf");
            ServerBrowserService.ApplyServerDataToServerInfo(rules, info);

            Assert.Equal(new ServerKey(0xC0000221, 27016), info.Key);
            Assert.Equal("192.0.2.33:27016", info.QueryEndPoint.ToString());
            // The connection port comes from the entry rather than the query port: 27016 - 24714 =
            // 2302.
            Assert.Equal(2302, info.ConnectionEndPoint.Port);
            Assert.True(info.GameTags.BattlEye);
            // The no3rd tag turns third-person view off, and shard042 gives the shard id "042".
            Assert.False(info.IsThirdPersonViewEnabled);
            Assert.Equal("042", info.GameTags.shardID);
            // 30 players of 60 gives 0.5.
            Assert.Equal(0.5f, info.PlayersRatio);
            Assert.Equal(Dlcs.Livonia, info.DownloadableContent);
            Assert.Equal(1559212036ul, info.ModList.Single().PublishedId);
            // The signature was added as "cf" and is found as "CF".
            Assert.Contains("CF", info.SignatureList);
        }

        [Fact]
        public void FilterTextSetsTheFiltersAndKeepsTheRestAsFreeText()
        {
            var filter = new ServersFilterViewModel();
            var updated = 0;
            filter.FilterStringUpdated += (s, e) => updated++;

            // Words of the form key:value and known flag words set filters; the one remaining word
            // is kept as free text.
            filter.FilterText = "map:chernarus nopassworded ping:100 battleye:no namalsk";

            Assert.Equal("chernarus", filter.MapName);
            Assert.True(filter.HidePasswordedServers);
            Assert.False(filter.HideFullServers);
            Assert.Equal(100, filter.Ping);
            Assert.False(filter.BattlEye);
            Assert.Equal("namalsk", filter.FreeText);
            // Only checks that the event fired, not how often.
            Assert.True(updated > 0);

            // Reset sets the parsed filters back to null.
            filter.Reset();
            Assert.Null(filter.MapName);
            Assert.Null(filter.Ping);
        }

        [Fact]
        public void AFilterValueNotYetReadableKeepsItsTextAndTheOtherFilters()
        {
            var filter = new ServersFilterViewModel();

            // A value that can't be parsed leaves its filter unset, without dropping the other
            // filters or rewriting the text the user typed.
            filter.FilterText = "ping:fast map:chernarus";

            Assert.Null(filter.Ping);
            Assert.Equal("chernarus", filter.MapName);
            Assert.Equal("ping:fast map:chernarus", filter.FilterText);
        }

        /// <summary>
        /// Runs each posted callback at once on the caller's thread and keeps any exception it
        /// throws, so failures of continuations posted back after an await can be asserted instead
        /// of being lost.
        /// </summary>
        private class ErrorKeepingContext : SynchronizationContext
        {
            public Exception Error;

            public override void Post(SendOrPostCallback d, object state)
            {
                try { d(state); } catch (Exception e) { Error = e; }
            }
        }

        [Fact]
        public void RefreshingAServerListThatIsAlreadyCancelledThrowsNothing()
        {
            var context = new ErrorKeepingContext();
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                // An already cancelled token is passed to both source kinds; the returned tasks
                // are not awaited, so the check is on what reached the context, and the previous
                // context is restored in finally for later code on this thread.
                new RecentServerListSource(s => null, CreateServerBrowserService()).RefreshAsync(new CancellationToken(true));
                new ListTypeServerListSource(s => null, CreateServerBrowserService(), ListType.Internet, null).RefreshAsync(new CancellationToken(true));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            Assert.Null(context.Error);
        }

        [Fact]
        public void AServerReportedTwiceIsHandedOnOnce()
        {
            var source = new RecentServerListSource(s => new ServerRowViewModel(null, null), CreateServerBrowserService());
            ((Timer)typeof(ServerListSource).GetField("_batchUpdateTimer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(source)).Dispose();
            // The timer disposed just above can't flush on its own; BatchUpdateTimerTick is
            // invoked once below, so the batch goes out at a known moment.
            var handedOn = new List<IServerInfo>();
            source.ExpandedRaw += (s, e) => handedOn.AddRange(e.Servers);
            var future = new ServerBrowserListFuture(CancellationToken.None);
            source.HookFuture(future);

            // The same server, with the same key, is reported twice before the flush.
            future.RaiseNewServer(ServerInfo.FromWrap(1, ServerItem("DayZ Community 1", 0xC0000221, 27016)));
            future.RaiseNewServer(ServerInfo.FromWrap(1, ServerItem("DayZ Community 1", 0xC0000221, 27016)));
            typeof(ServerListSource).GetMethod("BatchUpdateTimerTick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(source, new object[] { null });

            Assert.Single(handedOn);
        }

        [Fact]
        public void DirectConnectReadsAddressAndPort()
        {
            string host;
            ushort port;
            // Surrounding spaces are trimmed, and the port after the colon is read.
            Assert.True(DirectConnectViewModel.TryParse(" localhost:2402 ", out host, out port));
            Assert.Equal("localhost", host);
            Assert.Equal(2402, port);

            // Without a port, DefaultPort is used.
            Assert.True(DirectConnectViewModel.TryParse("localhost", out host, out port));
            Assert.Equal(DirectConnectViewModel.DefaultPort, port);

            // Port 0 and more than one colon are rejected, and an empty address keeps the connect
            // command disabled.
            Assert.False(DirectConnectViewModel.TryParse("localhost:0", out host, out port));
            Assert.False(DirectConnectViewModel.TryParse("a:1:2", out host, out port));
            Assert.False(new DirectConnectViewModel { Address = "" }.ConnectCommand.CanExecute(null));
        }

        [Fact]
        public void ModNamesAreNormalisedAndMatched()
        {
            var normalizer = new ModNameNormalizer();

            // Level 1 only drops the leading '@'; level 2 reduces the name to "Trader".
            var name = normalizer.Normalize("@The Trader Mod v1.2.3");
            Assert.Equal("The Trader Mod v1.2.3", name.NormalizedNameLevel1);
            Assert.Equal("Trader", name.NormalizedNameLevel2);

            // A lowercase "trader" matches and an '@' prefix makes no difference, while "Trader
            // Plus" does not match.
            Assert.True(name.Matches(normalizer.Normalize("trader")));
            Assert.True(normalizer.Normalize("@CF").Matches(normalizer.Normalize("CF")));
            Assert.False(name.Matches(normalizer.Normalize("Trader Plus")));
        }
        /// <summary>
        /// A row made without its creation context; ServerState is set after the initializer, and
        /// null means the row has no state.
        /// </summary>
        private static ServerRowViewModel Row(string name, int ping, bool official = false, IServerState state = null)
        {
            var row = new ServerRowViewModel(null, null) { Name = name, Ping = ping, IsOfficial = official };
            row.ServerState = state;
            return row;
        }

        [Fact]
        public void TheJoinableFilterLeavesOutServersThatCannotBeJoined()
        {
            // The tab's WPF view cannot be made here: the tab is taken without it and its filter run as the view runs it.
            var tab = (ServersTabViewModel)RuntimeHelpers.GetUninitializedObject(typeof(ServersTabViewModel));
            // The private FilterProperty field is set so that ParseFilter reads the "joinable"
            // filter text; ParseFilter must run before FilterFnc.
            Set(tab, "FilterProperty", N.Create("Filter", new ServersFilterViewModel { FilterText = "joinable" }));
            Func<string, object[], object> call = (name, args) => typeof(ServersTabViewModel).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tab, args);

            call("ParseFilter", null);
            // A server without mods passes, and one whose game version doesn't match is left out.
            Assert.True((bool)call("FilterFnc", new object[] { Row("A", 20, state: new NoModsState()) }));
            Assert.False((bool)call("FilterFnc", new object[] { Row("B", 20, state: new ExeMismatchState()) }));
        }

        [Fact]
        public void ServerModsAreMatchedToLocalModsBySteamIdOrName()
        {
            var cf = new ModInfo(new SteamAddonIdentifier(1559212036)) { DisplayName = "@CF" };
            var trader = new ModInfo(new SteamAddonIdentifier(42)) { DisplayName = "Trader Mod v2" };
            var matching = new ModMatching(new ExtensionInfo[] { cf, trader });

            // Lookup by Steam id returns the same local mod instance, or null for an unknown id;
            // lookup by name normalises, so "@Trader" finds "Trader Mod v2".
            Assert.Same(cf, matching.GetBySteamId(1559212036));
            Assert.Null(matching.GetBySteamId(7));
            Assert.Equal(new ExtensionInfo[] { trader }, matching.GetByName("@Trader"));
        }

        [Fact]
        public void PingSortPutsOfficialFirstAndUnreachableLast()
        {
            // D has the lowest ping but a version mismatch, and C is official despite a middling
            // ping.
            var rows = new[] { Row("B", 80), Row("A", 20), Row("C", 50, official: true), Row("D", 10, state: new ExeMismatchState()) };
            var sorter = new PingSorter { Mode = PingSorterMode.Ping };

            Array.Sort(rows, sorter);
            // Official rows come first, then rows by ascending ping, and unreachable rows last.
            Assert.Equal(new[] { "C", "A", "B", "D" }, rows.Select(r => r.Name));

            sorter.IsReversed = true;
            Array.Sort(rows, sorter);
            // Reversing flips only the ping order of A and B; the official and unreachable rows
            // stay at the ends.
            Assert.Equal(new[] { "C", "B", "A", "D" }, rows.Select(r => r.Name));
        }

        [Fact]
        public void ServerStatusFollowsTheMatchOfItsMods()
        {
            // A row with one mod matched by name and one not found locally.
            var server = new ServerRowViewModel(null, null) { CurrentGameVersion = new Version(1, 24) };
            server.ModList.Add(new ModViewModel { ModName = "@CF", MatchType = ExtensionMatchType.Name });
            server.ModList.Add(new ModViewModel { ModName = "@Trader", MatchType = ExtensionMatchType.NotFound });
            var decider = new DefaultServerStatusDecider2(new Version(1, 24));

            var decision = decider.GetServerState(server);
            // One match and one miss give a partial mismatch with one ok and one error; a partial
            // hash match instead gives additional data; requiring the same mods turns that into a
            // same-data mismatch, which all-name matches resolve; a game version mismatch
            // overrides the mods; a row without mods gets NoModsState.
            Assert.IsType<PartialDataMismatchState>(decision.ServerState);
            Assert.Equal(1, decision.OkCount);
            Assert.Equal(1, decision.ErrorCount);

            server.ModList[1].MatchType = ExtensionMatchType.PartialHash;
            Assert.IsType<PartialDataAdditionalDataState>(decider.GetServerState(server).ServerState);
            server.SameModsRequired = true;
            Assert.IsType<SameDataMismatchState>(decider.GetServerState(server).ServerState);
            server.ModList[1].MatchType = ExtensionMatchType.Name;
            Assert.IsType<SameDataState>(decider.GetServerState(server).ServerState);
            server.IsGameVersionMismatch = true;
            Assert.IsType<ExeMismatchState>(decider.GetServerState(server).ServerState);
            Assert.IsType<NoModsState>(decider.GetServerState(new ServerRowViewModel(null, null)).ServerState);
        }

        [Fact]
        public void SuggestedModRegistryResolvesAServerModByItsNormalisedName()
        {
            // The '@' and the version suffix are removed before the registry lookup; the display
            // name and the Steam id come from the registry.
            var mask = new SuggestedModsRegistry().ResolveMod(null, new ModViewModel { ModName = "@CBA_A3 v3.15" });

            Assert.Equal("CBA_A3", mask.DisplayName);
            Assert.Equal(450814997ul, mask.Data.SteamId);
            // A name the registry doesn't know resolves to null.
            Assert.Null(new SuggestedModsRegistry().ResolveMod(null, new ModViewModel { ModName = "@Unknown Thing" }));
        }

        [Fact]
        public async Task RefreshingATabCompletesThroughTheSteamQuery()
        {
            // The runner pumps Steam callbacks while the refresh runs and is stopped in finally
            // even if the wait times out.
            var runner = new SteamAPIRunner(new object());
            runner.Run();
            try
            {
                var source = new RecentServerListSource(_ => null, CreateServerBrowserService());
                var completed = new TaskCompletionSource<bool>();
                source.Completed += (s, e) => completed.TrySetResult(true);

                source.RefreshAsync(CancellationToken.None);

                // WaitAsync throws after 5 seconds if Completed never fires.
                Assert.True(await completed.Task.WaitAsync(TimeSpan.FromSeconds(5)));
            }
            finally
            {
                runner.Stop();
            }
        }

        /// <summary>Raises the event of a Steam stand-in as its callbacks do.</summary>
        private static void Raise(object wrap, string name, EventArgs e)
        {
            ((Delegate)wrap.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wrap)).DynamicInvoke(wrap, e);
        }

        /// <summary>
        /// Writes a private instance field declared on the object's own type; this lookup does not
        /// find private fields declared only on a base type.
        /// </summary>
        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>Lists the servers of the type as Steam's callbacks bring them in answer to the query.</summary>
        private static async Task<string[]> ListAsync(ServerBrowserService service, MatchmakingServiceWrap steam, ListType type, IPEndPoint[] official, GameServerItemWrap[] servers)
        {
            // GetList runs first so that the future has subscribed to the wrap's events before
            // Raise reads their handlers; an unsubscribed event would leave Raise with a null
            // delegate.
            var future = service.GetList(type, CancellationToken.None, official);
            for (var i = 0; i < servers.Length; i++)
                Raise(steam, "ServerResponded", new ServerRespondedEventArgs(i, servers[i]));
            // The runner starts only after the responses have been raised, so the query can
            // complete; the names are returned sorted, so the order of reports doesn't matter.
            var runner = new SteamAPIRunner(new object());
            runner.Run();
            await future.CompletionTask.WaitAsync(TimeSpan.FromSeconds(5));
            runner.Stop();
            return future.Servers.Values.Select(t => t.Name).OrderBy(t => t).ToArray();
        }

        [Fact]
        public async Task TheOfficialTabListsOfficialServersAndTheCommunityTabTheOthers()
        {
            var steam = new MatchmakingServiceWrap();
            var service = new ServerBrowserService(steam, new ServerRulesServiceWrap(), new Version(1, 24), new ServerFavoritesServiceWrap());
            var listed = ServerItem("Listed", 0xC0000222, 27016);
            var community = ServerItem("Community", 0xC0000223, 27016);
            // Listed and Community get the same tags and differ only in address, so the official
            // endpoint list is what puts Listed on the official tab; Shard 042 keeps the default
            // tags of ServerItem.
            listed.Tags = community.Tags = "battleye,shard123abc";
            var servers = new[] { ServerItem("Shard 042", 0xC0000221, 27016), listed, community };
            var official = new[] { new IPEndPoint(IPAddress.Parse("192.0.2.34"), 2302) };

            // Each tab is a separate query on the same wrap.
            Assert.Equal(new[] { "Listed", "Shard 042" }, await ListAsync(service, steam, ListType.Official, official, servers));
            Assert.Equal(new[] { "Community" }, await ListAsync(service, steam, ListType.Community, official, servers));
        }

        [Fact]
        public async Task ServersOfTheFutureReachTheTabInABatch()
        {
            // The batch timer keeps running here, so the server must arrive through it within 5
            // seconds.
            var source = new RecentServerListSource(_ => null, CreateServerBrowserService());
            var expanded = new TaskCompletionSource<IServerInfo[]>();
            source.ExpandedRaw += (s, e) => expanded.TrySetResult(e.Servers.ToArray());
            var future = new ServerBrowserListFuture(CancellationToken.None);
            source.HookFuture(future);

            var info = ServerInfo.FromWrap(0, ServerItem("DayZ 1", 0xC0000221, 27016));
            future.RaiseNewServer(info);

            // The tab receives the very ServerInfo that was raised.
            Assert.Same(info, (await expanded.Task.WaitAsync(TimeSpan.FromSeconds(5))).Single());
        }

        /// <summary>Steam whose Workshop refuses every subscription, as on the stand-in; no mod is installed.</summary>
        public class RefusingSteam : DispatchProxy
        {
            /// <summary>
            /// Answers by method name: subscribing fails and the extension list is an empty
            /// collection; every other call returns null.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args)
            {
                switch (method.Name)
                {
                    case "SubscribeAsync": return Task.FromResult(false);
                    case "get_ObservableExtensions": return new ExtensionsCollection();
                }
                return null;
            }
        }

        [Fact]
        public async Task SettingUpServerModsReportsARefusedSubscription()
        {
            var screen = new WaitScreen(DispatchProxy.Create<IExtensionManager, RefusingSteam>(), DispatchProxy.Create<ISteamUgcDownloadManager, RefusingSteam>(), new CallerThread());
            var cf = new ServerModsListItemViewModel { CurrentAction = new SubscribeAndLoadAction("@CF", 1559212036, null, 0) };
            var none = new ServerModsListItemViewModel[0];

            // A single mod whose subscription Steam refuses makes the whole setup return false.
            Assert.False(await screen.SubscribeAsync(new[] { cf }, none, none, DispatchProxy.Create<ILauncherSteamFacade, RefusingSteam>()));
        }

        /// <summary>
        /// Steam as a Steam invite meets it: no server answers the first query (as on the stand-in),
        /// the invited server answers the second (with the Livonia DLC, not installed: a row without DLC reads WPF resources).
        /// </summary>
        public class InviteSteam : DispatchProxy
        {
            /// <summary>
            /// Wraps in creation order; the index of a wrap decides which one answers.
            /// </summary>
            private readonly List<object> _wraps = new List<object>();

            protected override object Invoke(MethodInfo method, object[] args)
            {
                switch (method.Name)
                {
                    // Each created wrap is recorded and returned, so the proxy holds every wrap
                    // the invite code made.
                    case "CreateMatchmakingServiceWrap": _wraps.Add(new MatchmakingServiceWrap()); return _wraps.Last();
                    case "CreateRulesManagerWrap": _wraps.Add(new ServerRulesServiceWrap()); return _wraps.Last();
                    case "get_SyncRoot":
                        // Once four wraps exist, reading SyncRoot has the third wrap report the
                        // invited server and the fourth report its rules with DlcFlags 1; before
                        // that nothing is raised, so the first query stays unanswered.
                        if (_wraps.Count == 4)
                        {
                            Raise(_wraps[2], "ServerResponded", new ServerRespondedEventArgs(0, ServerItem("Invited", 0x7F000001, 27016)));
                            Raise(_wraps[3], "RefreshComplete", new ServerRulesRefreshCompletedEventArgs(new ServerDataWrap { DlcFlags = 1 }));
                        }
                        return _wraps;
                    case "IsDlcInstalled": return false;
                }
                // Any facade call not handled above fails the test.
                throw new NotSupportedException(method.Name);
            }
        }

        [Fact]
        public async Task AnInviteIsLookedForOnBothQueryPortsAndJoinedWithItsPassword()
        {
            // The launcher's and the browser's view models need WPF to be made: they are taken without it and given what the invite uses.
            var steam = DispatchProxy.Create<ILauncherSteamFacade, InviteSteam>();
            var joined = new TaskCompletionSource<ServerRowViewModel>();
            var servers = RuntimeHelpers.GetUninitializedObject(typeof(ServersViewModel));
            // The join callback of the creation context completes the task, so joining hands the
            // chosen row to the test.
            Set(servers, "_creationContext", new ServerRowViewModel.ServerRowViewModelCreationContext(new DefaultServerStatusDecider2(new Version(1, 24)),
                null, null, joined.SetResult, CreateServerBrowserService(), null, new Version(1, 24), null, steam));
            var launcher = RuntimeHelpers.GetUninitializedObject(typeof(LauncherViewModel));
            Set(launcher, "_steamFacade", steam);
            Set(launcher, "_uiContext", new CallerThread());
            Set(launcher, "_serversViewModel", servers);

            // The invite handler is private; it is given the address with port 2302 and the
            // password.
            typeof(LauncherViewModel).GetMethod("ComServerOnInviteMessageReceieved", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(launcher, new object[] { null, new InviteEventArgs(new InviteMsg("127.0.0.1:2302", "secret")) });

            // Allows up to 10 seconds, since the invite goes through two queries.
            var server = await joined.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal("127.0.0.1:2302", server.IpAddress + ":" + server.Port);
            Assert.Equal("secret", server.Password);
        }

        [Fact]
        public void UnregisteringTheModsOfOneServerLeavesThemOnTheOthers()
        {
            // ServerRowViewModel.Create reads WPF resources: the row gets only the key that the registry uses.
            var registry = new ServerModRegistry(si =>
            {
                var row = new ServerRowViewModel(null, null);
                // The key is what links the row to its mods in the registry.
                typeof(ServerRowViewModel).GetProperty("ServerKey").SetValue(row, si.Key);
                return row;
            });
            // One mod key, made of id and hash, that is registered on both servers.
            var cf = new ServerModRegistry.ModHashKey(1559212036, 77);
            var first = registry.RegisterServer(ServerInfo.FromWrap(3, ServerItem("A", 0xC0000221, 27016)), ServerBrowserTab.Community);
            var second = registry.RegisterServer(ServerInfo.FromWrap(3, ServerItem("B", 0xC0000222, 27016)), ServerBrowserTab.Community);
            registry.RegisterMods(first.Key, new[] { cf });
            registry.RegisterMods(second.Key, new[] { cf });

            // Unregistering from the first server removes only that server's link; the mod stays
            // on the second server, and lookups by key and by id now find only the second server.
            registry.UnregisterMods(first.Key, new[] { cf });

            Assert.Empty(first.Mods);
            Assert.Contains(cf, second.Mods);
            Assert.Equal(new[] { second }, registry.GetAllServersWithMod(cf));
            Assert.Equal(new[] { second }, registry.GetAllServersWithModId(cf.PublishedId));
        }

        [Fact]
        public void JoiningAPasswordedServerHandsAddressPortAndPasswordToTheGame()
        {
            // The trailing true is read back below from the context.
            var context = ServersViewModel.CreateJoinContext("localhost", 2302, "secret", true);

            var commandLine = new FailsafeGameParameterProcessor().ProcessParameters(context, GameLauncherInvocationSource.JoinServer);

            // The processor writes -connect, -port and -password in that order; Trim allows for
            // surrounding spaces.
            Assert.Equal("-connect=localhost -port=2302 -password=secret", commandLine.Trim());
            Assert.True(context.BattlEyeRequired);
        }
    }
}
