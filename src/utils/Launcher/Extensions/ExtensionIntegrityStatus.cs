/*
 * Two-state integrity result for extensions, and the internal contract that turns a fresh addon
 * list from Steam into a ListProcessingResult, given whether the game is running and the
 * observable collection of Steam extensions.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using log4net;
using Launcher.Extensions.Models;
using Launcher.Properties;
using Launcher.Steam;
using SharedResources;

namespace Launcher.Extensions
{
    public enum ExtensionIntegrityStatus
    {
        Ok,
        Corrupted
    }

    internal interface ISubscribeContentListProcessor
    {
        ListProcessingResult ListProcessingResultCore(IEnumerable<SteamFileInfo> freshAddonListFromSteam,  bool dayzRunning, ObservableExtensionsCollection observableExtensionsFromSteam);
    }
}
