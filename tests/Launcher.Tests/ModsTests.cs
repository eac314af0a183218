/*
 * Exercises the launcher's mod handling against real temporary folders: finding and saving local
 * mods, saving Workshop data, busy tokens, dependency ordering, load and unload cascades,
 * importing, deleting, integrity checks, presets as files and as HTML, and preset name rules.
 * Helpers build mod folders that hold an Addons subfolder with one 64-byte file, and Steam mods
 * with dependency ids. StartManagersAsync wires the extension, dependency and load managers in the
 * order each needs the others. Tests that use the managers poll with WaitForExtensionsAsync or
 * WaitForLoadedAsync until the expected count appears, giving up after about five seconds. Each
 * test makes its own folders, and Strings.Instance is swapped and put back within its test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Launcher.Extensions;
using Launcher.Extensions.Graphs;
using Launcher.Extensions.Models;
using Launcher.Extensions.ViewModels;
using Launcher.Presets;
using Launcher.Steam;
using Launcher.ViewModels;
using SteamLayerWrap;
using Utils.GameData;
using Utils.IO;
using Utils.Messaging;
using Utils.Threading;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>The UI thread of a test: runs the work on the calling thread.</summary>
    internal class CallerThread : IContext
    {
        /// <summary>
        /// Each member runs the work at once on the calling thread, so work a view model hands to
        /// its UI context finishes before the call returns, and any exception reaches the test
        /// directly.
        /// </summary>
        public void Invoke(Action action) { action(); }
        public Task Invoke(Func<Task> func) { return func(); }
        /// <summary>
        /// The action has already run when the completed task is returned, so awaiting it never
        /// yields.
        /// </summary>
        public Task InvokeAsync(Action action) { action(); return Task.CompletedTask; }
    }

    public class ModsTests
    {
        /// <summary>
        /// CreateTempSubdirectory adds a random suffix to the given prefix, so two calls with the
        /// same name give two different folders.
        /// </summary>
        private static string NewFolder(string name)
        {
            return Directory.CreateTempSubdirectory(name).FullName;
        }

        /// <summary>
        /// Builds parent/name/Addons/pbo holding 64 zero bytes and returns the mod folder, not
        /// Addons. The file name sets the kind: .pbo by default, .ebo when a caller passes one, as
        /// the trader mod does.
        /// </summary>
        private static string MakeMod(string parent, string name, string pbo = "data.pbo")
        {
            var addons = Directory.CreateDirectory(Path.Combine(parent, name, "Addons")).FullName;
            File.WriteAllBytes(Path.Combine(addons, pbo), new byte[64]);
            return Path.Combine(parent, name);
        }

        /// <summary>
        /// The game folder is passed for both of the first two arguments, and each storage gets its
        /// own new registries and updater.
        /// </summary>
        private static LocalExtensionStorage NewLocalStorage(string game)
        {
            return new LocalExtensionStorage(game, game, new ModPropertyUpdater(), new PboRegistry(), new BisignRegistry());
        }

        /// <summary>
        /// Gives the importer an IAppSettings whose two settings objects are null and whose
        /// LoadSettings does nothing.
        /// </summary>
        private class NoAppSettings : IAppSettings
        {
            public Launcher.Properties.IApplicationSettings ApplicationSettings { get { return null; } }
            public Launcher.Properties.IPresetSettings PresetSettings { get { return null; } }
            public void LoadSettings() { }
        }

        /// <summary>
        /// Builds an installed Workshop mod kept only in memory, whose identifier and PublishedId
        /// are both id. For example, SteamMod(10, 11) is "mod10", which depends on id 11. No folder
        /// is set.
        /// </summary>
        private static ModInfo SteamMod(ulong id, params ulong[] dependencies)
        {
            var mod = new ModInfo(new SteamAddonIdentifier(id)) { DisplayName = "mod" + id, IsInstalled = true, StorageInfo = new SteamStorageInfo { PublishedId = id } };
            mod.SetDependencies(dependencies);
            return mod;
        }

        /// <summary>The Workshop mods of a test: a storage that only holds the given extensions.</summary>
        private class ListStorage : IExtensionStorage
        {
            /// <summary>
            /// The list is a copy, so RemoveExtension never changes the caller's array.
            /// </summary>
            private readonly List<ExtensionInfo> _extensions;
            public ListStorage(IEnumerable<ExtensionInfo> extensions) { _extensions = extensions.ToList(); }
            /// <summary>
            /// Every event has empty accessors: handlers are dropped and nothing is raised, so the
            /// list changes only through RemoveExtension.
            /// </summary>
            public event EventHandler<ModSynchronizedArgs> ModSynchronized { add { } remove { } }
            public event EventHandler<ModSynchronizedArgs> ModInstalled { add { } remove { } }
            public event EventHandler ExtensionListChanged { add { } remove { } }
            public event EventHandler Started { add { } remove { } }
            public IExtensionManager Owner { get; set; }
            public bool CanRepairExtension { get { return false; } }
            public bool CanRemoveExtension { get { return false; } }
            public IEnumerable<ExtensionInfo> Extensions { get { return _extensions; } }
            public bool IsDayZRunning { set { } }
            /// <summary>
            /// The storage reports itself preloaded and running from construction, and RunAsync and
            /// PreloadData return completed tasks.
            /// </summary>
            public bool IsPreloaded { get { return true; } }
            public bool IsRunning { get { return true; } }
            public void RequestExtensionListUpdate() { }
            public void RemoveExtension(ExtensionInfo extension) { _extensions.Remove(extension); }
            public void RepairExtension(ExtensionInfo extension) { }
            /// <summary>
            /// Every extension passes the integrity check, and repair and removal are reported as
            /// unavailable.
            /// </summary>
            public IModIntegrityCheckerResult CheckExtensionIntegrity(ExtensionInfo extension) { return new ModOkResult(); }
            public Task RunAsync() { return Task.CompletedTask; }
            public void Shutdown() { }
            public Task PreloadData(string settings) { return Task.CompletedTask; }
            public string SaveData() { return ""; }
        }

        /// <summary>Extension, dependency and load managers joined as LauncherViewModel joins them.</summary>
        private static async Task<Tuple<ExtensionManager, DependencyManager, LoadedExtensionManager>> StartManagersAsync(params IExtensionStorage[] storages)
        {
            // The load manager needs the dependency manager when it is built, and the extension
            // manager needs the load manager, which sets this order.
            var dependencyManager = new DependencyManager();
            var loadManager = new LoadedExtensionManager(dependencyManager);
            var manager = new ExtensionManager(NewFolder("appdata"), new PboRegistry(), new BisignRegistry(), loadManager);
            // Storages are registered as S0, S1 and so on, in argument order, before either
            // Initialize call or Init.
            for (int i = 0; i < storages.Length; i++)
                manager.RegisterStorage(new StorageId("S" + i), storages[i]);
            dependencyManager.Initialize(manager, loadManager);
            // The load manager gets a lambda rather than the collection, so it reads
            // ObservableExtensions each time it needs it.
            loadManager.Initialize(() => manager.ObservableExtensions);
            // Init comes before Run, and the managers are returned only after Run's task finishes.
            manager.Init();
            await manager.Run();
            return Tuple.Create(manager, dependencyManager, loadManager);
        }

        private static async Task<List<ExtensionInfo>> WaitForExtensionsAsync(ExtensionManager manager, int count)
        {
            // Polls up to 100 times at 50 ms, about five seconds. It returns whatever list is
            // there even if the count never matched, so the test's own asserts show the
            // difference.
            for (int i = 0; i < 100 && manager.ObservableExtensions.Count() != count; i++)
                await Task.Delay(50);
            return manager.ObservableExtensions.ToList();
        }

        [Fact]
        public async Task LocalModsOfTheGameFolderAreListed()
        {
            var game = NewFolder("game");
            // @CF holds a .pbo and @Trader an .ebo; NotAMod has no Addons folder, so only the
            // first two are expected.
            MakeMod(game, "@CF");
            MakeMod(game, "@Trader", "trader.ebo");
            Directory.CreateDirectory(Path.Combine(game, "NotAMod"));
            var local = NewLocalStorage(game);
            // The storage is started through the managers before the game folder is watched.
            await StartManagersAsync(local);

            local.AddWatcher(game);

            var mods = local.Extensions.ToList();
            // Names are sorted because the order of the listing is not part of the rule being
            // checked.
            Assert.Equal(new[] { "@CF", "@Trader" }, mods.Select(t => t.FileSystemObject.Name).OrderBy(t => t));
            // Mods found on disk carry local identifiers, unlike the Steam identifiers that
            // SteamMod builds.
            Assert.All(mods, t => Assert.IsType<LocalAddonIdentifier>(t.Identifier));
        }

        [Fact]
        public async Task AddedModFoldersAndWatchedFoldersAreListedAgainAfterARestart()
        {
            var game = NewFolder("game");
            MakeMod(game, "@CF");
            var added = MakeMod(NewFolder("mods"), "@Own");
            var before = NewLocalStorage(game);
            await StartManagersAsync(before);
            before.AddWatcher(game);
            // The game folder is watched, while @Own, which lies outside it, is added as a single
            // folder; both must survive the restart.
            before.AddDirectory(added);

            // The saved string feeds a new storage for the same game folder. The new storage is
            // never registered with managers, so its list comes from PreloadData alone.
            var saved = ((IAsyncPreloadable)before).SaveData();
            var after = NewLocalStorage(game);
            await ((IAsyncPreloadable)after).PreloadData(saved);

            Assert.Equal(new[] { "@CF", "@Own" }, after.Extensions.Select(t => t.FileSystemObject.Name).OrderBy(t => t));
        }

        [Fact]
        public async Task AWatchedFolderDeletedBeforeTheRestartDoesNotStopTheOthersFromBeingListed()
        {
            var game = NewFolder("game");
            MakeMod(game, "@CF");
            var gone = NewFolder("gone");
            var before = NewLocalStorage(game);
            await StartManagersAsync(before);
            // The folder that will be deleted is watched first, so the preload meets the missing
            // folder before the game folder.
            before.AddWatcher(gone);
            before.AddWatcher(game);
            var saved = ((IAsyncPreloadable)before).SaveData();
            Directory.Delete(gone);

            var after = NewLocalStorage(game);
            await ((IAsyncPreloadable)after).PreloadData(saved);

            // The preload must still finish and list the mod of the folder that remains.
            Assert.True(after.IsPreloaded);
            Assert.Equal(new[] { "@CF" }, after.Extensions.Select(t => t.FileSystemObject.Name));
        }

        /// <summary>The Workshop storage as LauncherViewModel creates it.</summary>
        private static SteamExtensionStorage NewSteamStorage(string game)
        {
            // One mediator is shared by the facade, both download managers and the storage.
            var mediator = new Mediator();
            var steam = new LauncherSteamFacade(new SteamAPIWrap(), mediator);
            var files = new FileSystemUtils2(new FileService(), new DirectoryService(), new PathService());
            // The game folder serves as the root, mod and image cache folder, and each download
            // manager gets a CallerThread so its work runs inline.
            return new SteamExtensionStorage(steam, new SteamDownloadManager(steam, new CallerThread(), files, mediator),
                new SteamUgcDownloadManager(steam, new CallerThread(), files, mediator), FileSystemServiceContainer.FromDefault(),
                new SteamExtensionStorageSettings { GameRootFolder = game, ModFolder = game, ImageCacheFolder = game },
                mediator, new PboRegistry(), new BisignRegistry(), new LoadedExtensionManager(new DependencyManager()));
        }

        /// <summary>
        /// Steam.json as the Workshop storage saves it, read as its PreloadData reads it on the next start (PreloadData
        /// itself names WPF's ImageSource and cannot run on .NET 10). The stand-in's Workshop has no items: the mod is
        /// put into the storage's list directly.
        /// </summary>
        [Fact]
        public void WorkshopModsAreSavedWithTheirSteamData()
        {
            var storage = NewSteamStorage(NewFolder("game"));
            // The private field holding the Workshop list is reached by reflection. If the field
            // is renamed, GetField returns null and the test fails on the next line.
            var list = typeof(SteamExtensionStorage).GetField("_observableExtensionsFromSteam", BindingFlags.NonPublic | BindingFlags.Instance);
            ((ObservableExtensionsCollection)list.GetValue(storage)).Add(SteamMod(450814997));

            var saved = JsonSerializerHelper.DeserializeFromString<SteamStorageData>(((IAsyncPreloadable)storage).SaveData());

            // Single also checks that exactly one mod was saved.
            Assert.Equal(450814997UL, saved.Extensions.Single().StorageInfo.PublishedId);
        }

        [Fact]
        public void AModStaysBusyUntilItsLastCommandEnds()
        {
            var mod = SteamMod(450814997);
            // Two tokens are added. Removing one leaves the mod busy, so IsBusy follows whether
            // any token remains, not which one was removed last.
            mod.AddToken(CommandTokens.Downloading);
            mod.AddToken(CommandTokens.Synchronizing);

            mod.RemoveToken(CommandTokens.Downloading);
            Assert.True(mod.IsBusy);
            mod.RemoveToken(CommandTokens.Synchronizing);
            Assert.False(mod.IsBusy);
        }

        [Fact]
        public void TwoCopiesOfAWorkshopModNotYetOnDiskHoldTheSameData()
        {
            // Two separate ModInfo objects with the same id and no folder must compare equal by
            // their data.
            Assert.True(new ExtensionDataEqualityComparer().Equals(SteamMod(450814997), SteamMod(450814997)));
        }

        [Fact]
        public async Task LoadOrderKeepsTheChosenOrderAndPutsDependenciesFirst()
        {
            // The chain is app(10), which needs framework(11), which needs core(12); map(13)
            // stands alone.
            var app = SteamMod(10, 11);
            var framework = SteamMod(11, 12);
            var core = SteamMod(12);
            var map = SteamMod(13);
            var managers = await StartManagersAsync(new ListStorage(new[] { app, framework, core, map }));
            await WaitForExtensionsAsync(managers.Item1, 4);

            // Recalculate runs once the list holds all four mods, so the dependency data covers
            // each of them.
            managers.Item2.Recalculate();
            // The requested order is map, app, core, framework. Map keeps its first place, and
            // core and framework move ahead of app, which gives map, core, framework, app.
            var order = managers.Item2.HandleDependenciesInAvailableExtensions(new List<IAddonIdentifier> { map.Identifier, app.Identifier, core.Identifier, framework.Identifier });

            Assert.Equal(new[] { map.Identifier, core.Identifier, framework.Identifier, app.Identifier }, order);
        }

        [Fact]
        public async Task LoadedModsFollowTheirDependenciesAndUnloadingADependencyUnloadsItsUsers()
        {
            var map = SteamMod(40);
            var app = SteamMod(41, 42);
            var framework = SteamMod(42);
            var managers = await StartManagersAsync(new ListStorage(new[] { map, app, framework }));
            await WaitForExtensionsAsync(managers.Item1, 3);
            var loaded = managers.Item3;

            loaded.Load(map);
            // Mods are loaded as map, app, framework, yet the loaded list must put framework
            // before app, which uses it.
            loaded.Load(app);
            loaded.Load(framework);
            Assert.Equal(new[] { map.Identifier, framework.Identifier, app.Identifier }, await WaitForLoadedAsync(loaded, 3));
            // The handler is attached before Unload, so the question raised by unloading
            // framework, which app uses, gets UnloadAll; only map stays loaded.
            managers.Item2.DependencyChangeByUnload += (sender, e) => e.Resolution = DependencyChangeByUnloadResolution.UnloadAll; // the unload window's answer
            loaded.Unload(framework);
            Assert.Equal(new[] { map.Identifier }, await WaitForLoadedAsync(loaded, 1));
        }

        private static async Task<IReadOnlyList<IAddonIdentifier>> WaitForLoadedAsync(LoadedExtensionManager loaded, int count)
        {
            // Polls like WaitForExtensionsAsync, up to about five seconds, and then returns the
            // current list.
            for (int i = 0; i < 100 && loaded.GetLoadedExtensions().Count != count; i++)
                await Task.Delay(50);
            return loaded.GetLoadedExtensions();
        }

        [Fact]
        public async Task ModsDependingOnEachOtherAreBothLoaded()
        {
            // Mods 30 and 31 depend on each other, which forms a cycle.
            var a = SteamMod(30, 31);
            var b = SteamMod(31, 30);
            var managers = await StartManagersAsync(new ListStorage(new[] { a, b }));
            await WaitForExtensionsAsync(managers.Item1, 2);
            managers.Item2.Recalculate();

            var order = managers.Item2.HandleDependenciesInAvailableExtensions(new List<IAddonIdentifier> { a.Identifier, b.Identifier });

            // Both sides are sorted by text, so only membership is checked: the cycle must keep
            // both mods, while their order is left open.
            Assert.Equal(new[] { a.Identifier, b.Identifier }.OrderBy(t => t.ToString()), order.OrderBy(t => t.ToString()));
        }

        [Fact]
        public async Task LoadingAModFindsItsDependenciesAndReportsAMissingOne()
        {
            // App(20) needs framework(21), which is listed, and 99, which no storage holds.
            var app = SteamMod(20, 21, 99);
            var framework = SteamMod(21);
            var managers = await StartManagersAsync(new ListStorage(new[] { app, framework }));
            await WaitForExtensionsAsync(managers.Item1, 2);

            var result = managers.Item2.PreviewDependencyChain(new[] { app.Identifier }, ChangeType.Add, null, new List<IAddonIdentifier>());

            // The only missing node is id 99. The comparison with a new SteamAddonIdentifier
            // relies on identifiers being equal by value.
            Assert.Equal(new IAddonIdentifier[] { new SteamAddonIdentifier(99) }, result.MissingNodes.Select(t => t.Identifier));
            Assert.Contains(framework.Identifier, result.AllDependencies.Select(t => t.Identifier));
        }

        [Fact]
        public void DependencyGraphSortsDependenciesFirstAndReportsACycle()
        {
            var graph = new DependencyGraph<string>();
            graph.AddNode("app").DependsOn("framework");
            graph.AddNode("framework").DependsOn("core");
            graph.AddNode("core");
            // SortTopologically yields groups. Flattening them lets the test check relative
            // positions only, since the order within a group is not fixed.
            var order = graph.SortTopologically().SelectMany(t => t).ToList();
            Assert.True(order.IndexOf("core") < order.IndexOf("framework") && order.IndexOf("framework") < order.IndexOf("app"), string.Join(",", order));

            // Core now depends on app, which closes app, framework, core into one cycle: GetCycles
            // finds exactly one cycle and sorting throws.
            graph.AddDependency("core", "app");
            Assert.Single(graph.GetCycles());
            Assert.Throws<CyclicDependencyException>(() => graph.SortTopologically());
        }

        [Fact]
        public async Task ImportingAFolderOfModsAddsEachModAndRefusesCorruptedOnes()
        {
            var game = NewFolder("game");
            var pack = NewFolder("pack");
            MakeMod(pack, "@A");
            MakeMod(pack, "@B");
            // @Broken has Addons but no pbo or ebo file, so the importer must refuse it.
            Directory.CreateDirectory(Path.Combine(pack, "@Broken", "Addons"));
            var local = NewLocalStorage(game);
            await StartManagersAsync(local);

            // The pack folder itself is given, and the importer handles each mod folder inside it.
            var results = new SmartLocalModImporter(new NoAppSettings(), local).AddLocalModsFromPaths(new[] { pack }).ToList();

            // Only @A and @B get an OK result, and only they reach the storage's list.
            Assert.Equal(new[] { "@A", "@B" }, results.Where(t => t.CheckResult is ModOkResult).Select(t => t.DirectoryInfo.Name).OrderBy(t => t));
            Assert.Equal(new[] { "@A", "@B" }, local.Extensions.Select(t => t.FileSystemObject.Name).OrderBy(t => t));
        }

        [Fact]
        public async Task DeletingALocalModRemovesItFromTheListAndTheDisk()
        {
            var game = NewFolder("game");
            var modPath = MakeMod(NewFolder("mods"), "@Old");
            var local = NewLocalStorage(game);
            var managers = await StartManagersAsync(local);
            // The mod lies outside the game folder and is added by path, so it is the only
            // extension.
            local.AddDirectory(modPath);
            var mod = local.Extensions.Single();

            // Removal from the list and deletion from disk are two separate calls; both are made
            // and both outcomes are asserted.
            managers.Item1.DeleteAddon(mod, true);
            CommonExtensionUtils.DeleteFromFileSystem(mod);

            Assert.Empty(local.Extensions);
            Assert.False(Directory.Exists(modPath));
        }

        [Fact]
        public void IntegrityCheckTellsWhatIsWrongWithAModFolder()
        {
            var root = NewFolder("integrity");
            var checker = new ModFolderIntegrityChecker();

            // Four folder shapes give four results: a full mod is OK, then a missing folder, a
            // folder without Addons, and an Addons folder with no pbo or ebo.
            Assert.IsType<ModOkResult>(checker.Check(MakeMod(root, "@Good")));
            Assert.Equal(ModCorruptionReason.FileSystemObjectNotExists, ((ModCorruptedResult)checker.Check(Path.Combine(root, "@Gone"))).Reason);
            Directory.CreateDirectory(Path.Combine(root, "@NoAddons"));
            Assert.Equal(ModCorruptionReason.AddonFolderNotFound, ((ModCorruptedResult)checker.Check(Path.Combine(root, "@NoAddons"))).Reason);
            Directory.CreateDirectory(Path.Combine(root, "@Empty", "Addons"));
            Assert.Equal(ModCorruptionReason.NoPboOrEboFoundInAddonsFolder, ((ModCorruptedResult)checker.Check(Path.Combine(root, "@Empty"))).Reason);

            // CheckAndMark on a mod pointing at the empty Addons folder returns the corrupted
            // result and also marks the mod, which IsCorrupted then reports.
            var mod = new ModInfo(new LocalAddonIdentifier(Path.Combine(root, "@Empty")));
            mod.SetFileSystemObject(Path.Combine(root, "@Empty"));
            Assert.IsType<ModCorruptedResult>(new ModIntegrityChecker().CheckAndMark(mod));
            Assert.True(mod.IsCorrupted());
        }

        [Fact]
        public void PresetsAreSavedLoadedRenamedAndDeletedAsFiles()
        {
            var folder = NewFolder("presets");
            var manager = new FileBasedPresetManager(folder);
            var local = new LocalAddonIdentifier(Path.Combine(folder, "@Local"));
            // The preset mixes a Workshop id with a local path identifier, and both must survive
            // the round trip through the file.
            manager.SavePreset(new PresetInfo("Survival", new IAddonIdentifier[] { new SteamAddonIdentifier(5), local }));
            // The default preset is saved separately. LoadPresets then returns Survival alone, so
            // the default is kept apart from the named presets.
            manager.SaveDefaultPreset(new PresetInfo("dummy", new IAddonIdentifier[] { new SteamAddonIdentifier(7) }));

            var loaded = manager.LoadPresets().Single();
            Assert.Equal("Survival", loaded.PresetName);
            Assert.Equal(new IAddonIdentifier[] { new SteamAddonIdentifier(5), local }, loaded.Addons);
            Assert.Equal(new IAddonIdentifier[] { new SteamAddonIdentifier(7) }, manager.LoadDefaultPreset().Addons);

            // A rename is done as a removal followed by a save under the new name with the loaded
            // addons.
            manager.RemovePreset(new PresetInfo("Survival"));
            manager.SavePreset(new PresetInfo("Hardcore", loaded.Addons));
            Assert.Equal("Hardcore", manager.LoadPresets().Single().PresetName);

            manager.RemovePreset(new PresetInfo("Hardcore"));
            // After the last removal, no preset is left.
            Assert.Empty(manager.LoadPresets());
        }

        [Fact]
        public void PresetsAreExportedAsHtmlAndImportedBack()
        {
            var workshop = SteamMod(450814997);
            workshop.Url = "https://steamcommunity.com/sharedfiles/filedetails/?id=450814997";
            var ownPath = MakeMod(NewFolder("mods"), "@Own");
            // The local mod gets a folder through SetFileSystemObject and a display name, which
            // the import must give back.
            var local = new ModInfo(new LocalAddonIdentifier(ownPath)) { DisplayName = "Own mod", ModMetadataName = "Own mod" };
            local.SetFileSystemObject(ownPath);
            var file = Path.Combine(NewFolder("export"), "DayZ Mod Preset Survival.html");
            var sharer = new ExtensionListSharer(null, null, null);

            sharer.ExportPreset(file, "Survival", new ExtensionInfo[] { workshop, local });
            // The exported file is read back as text, which gives one Steam descriptor found by id
            // and one local descriptor found by display name.
            var imported = sharer.LoadPresetFromFile(File.ReadAllText(file));

            Assert.Equal("Survival", imported.PresetName);
            Assert.Equal(450814997UL, imported.ModDescriptors.OfType<SteamModDescriptor>().Single().SteamId);
            Assert.Equal("Own mod", imported.ModDescriptors.OfType<LocalModDescriptor>().Single().DisplayName);
        }

        [Fact]
        public void PresetNamesMustBeLettersOrDigitsNotEmptyAndNotTaken()
        {
            // Strings.Instance is global, so the old instance is kept and put back in finally even
            // when an assert fails.
            var previous = Strings.Instance;
            Strings.Instance = new DummyStrings();
            try
            {
                var presets = new[] { new PresetViewModel(null) { Name = "Survival" } };
                // A blank name, a slash, 31 characters and a name already taken each produce a
                // message; "Hardcore 2", with a space and a digit, produces none.
                Assert.NotEqual("", PresetNameErrorHandling.GetErrorMessageForPresetName(" ", presets));
                Assert.NotEqual("", PresetNameErrorHandling.GetErrorMessageForPresetName("Bad/Name", presets));
                Assert.NotEqual("", PresetNameErrorHandling.GetErrorMessageForPresetName(new string('a', 31), presets));
                Assert.NotEqual("", PresetNameErrorHandling.GetErrorMessageForPresetName("Survival", presets));
                Assert.Equal("", PresetNameErrorHandling.GetErrorMessageForPresetName("Hardcore 2", presets));
                // A rename between "Survival" and "SURVIVAL" is accepted even though "Survival" is
                // taken.
                Assert.True(PresetNameErrorHandling.CheckNameIsValidForRename("Survival", "SURVIVAL", presets));
                // Clear trims the text and drops "#" and "!", keeping letters, digits and inner
                // spaces, so " Imported preset #1! " becomes "Imported preset 1".
                Assert.Equal("Imported preset 1", PresetNameErrorHandling.Clear(" Imported preset #1! "));
            }
            finally
            {
                Strings.Instance = previous;
            }
        }
    }
}
