/*
 * View model contracts for managing mods. ExtensionSource tells where an extension comes from. The
 * management view model carries loaded-state flags, load-order lookup, the list of loaded mods and
 * commands for filtering, adding local or workshop mods, loading, unloading, toggling, exporting
 * and importing. A builder turns a named list of mods into an XML document, and two enums track
 * corruption and list filtering.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Launcher.Reporting;
using SharedResources;
using log4net;
using System.Security;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using Utils;
using Utils.Collections;
using System.Runtime.Caching;
using Launcher.Extensions.Models;
using Launcher.Steam;

namespace Launcher.Extensions.ViewModels
{
    using StorageList = NotifyingReadOnlyObservableCollection<IExtensionStorage>;

    // ################# View Model Stuff
    public enum ExtensionSource
    {
        Unknown,
        Steam,
        Local,
        SteamUGC
    }

    interface IExtensionManagementViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The three loaded-state flags are separate settable properties.
        /// </summary>
        bool IsAllLoaded { get; set; }
        bool IsNoneLoaded { get; set; }
        bool IsSomeLoaded { get; set; }

        /// <summary>
        /// Gives the position of a view model's extension in the loaded list.
        /// </summary>
        int LoadedExtensionsIndexOf(ExtensionViewModel evm);
        bool IsLoaded(ExtensionViewModel evm);

        IList<LoadedModItem> GetLoadedMods();

        ICommand ClearFilterCommand { get; }
        ICommand AddLocalMod { get; }
        ICommand LoadAllModsCommand { get; }
        ICommand UnloadAllModsCommand { get; }
        ICommand ExportListOfModsToFile { get; }
        ICommand ImportListOfModsFromFile { get; }
        ICommand ToggleAllCommand { get; }
        ICommand AddSteamWorkshopMod { get; }

        bool HasLoadedMods { get; set; }
        bool HasAvailableMods { get; set; }
    }

    /// <summary>
    /// Mods has no setter; its contents are supplied through SetMods, and BuildDocument returns the
    /// output as an XDocument.
    /// </summary>
    interface IHtmlModListBuilder
    {
        String PresetName { get; set; }
        IList<ExtensionInfo> Mods { get; }
        bool IsPreset { get; }
        void SetMods(IEnumerable<ExtensionInfo> value);
        XDocument BuildDocument();
    }

    // ################################
    public enum ModCorruptionViewModelStatus
    {
        Unknown,
        OK,
        Corrupted,
    }
    // ################################

    enum ModListStatus
    {
        Full,
        FilteredOut,
        Empty
    }
}
