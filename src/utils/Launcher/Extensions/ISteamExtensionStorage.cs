/*
 * Steam-backed extension storage that reports a SesStatus, from Created and Preloaded to
 * Connected, Offline or Disconnected, and raises an event when upgrading legacy items fails.
 */
using System;
using log4net;
using Launcher.Extensions.Models;
using Launcher.Properties;
using Launcher.Steam;
using SharedResources;
using Utils.Collections;

namespace Launcher.Extensions
{
    public enum SesStatus
    {
        Created,
        Preloaded,
        Connected,
        Offline,
        Disconnected
    }

    public interface ISteamExtensionStorage: IExtensionStorage, IAsyncPreloadable
    {
        SesStatus Status { get; }
        event EventHandler<SteamFailedUpgradeEventArgs> SteamLegacyItemsUpgradeFailed;
    }
}
