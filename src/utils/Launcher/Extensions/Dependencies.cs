/*
 * Contract for resolving dependencies between extensions. The manager is given the extension
 * manager and the loaded-extensions manager through Initialize. It previews or builds dependency
 * chains for addons that change under a ChangeType, checks whether a single dependency is
 * satisfied, counts and lists known dependencies, and handles orphaned dependencies. Events report
 * dependency changes in general and those caused by loading or unloading.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using log4net;
using Utils;
using Launcher.Extensions.Models;
using Launcher.Properties;

namespace Launcher.Extensions
{
    #region enums

    /// <summary>
    /// Possible resolutions of a dependency change caused by an unload, used with the
    /// DependencyChangeByUnload event.
    /// </summary>
    public enum DependencyChangeByUnloadResolution
    {
        Cancel, Unload, UnloadAll, UnloadSelected
    }

    #endregion enums

    // ########################################

    public interface IDependencyManager
    {
        event EventHandler DependencyChanged;
        event EventHandler<DependencyChangeByUnloadEventArgs> DependencyChangeByUnload;
        event EventHandler<DependencyChangeByLoadEventArgs> DependencyChangeByLoad;

        void Initialize(IExtensionManager extensionManager, ILoadedExtensionsManager loadManager);

        /// <summary>
        /// changeOriginators is marked NotNull; the other lists describe the base and currently
        /// loaded extensions the chain is computed against.
        /// </summary>
        DependencyDetectionResult PreviewDependencyChain(
            [NotNull] ICollection<IAddonIdentifier> changeOriginators,
            ChangeType mode,
            IList<IAddonIdentifier> baseExtensionList,
            IList<IAddonIdentifier> currentlyLoadedExtensions);

        bool IsSatisfied(DependecyInfo di);

        int GetDependiesCount(ExtensionInfo extensionInfo);
        IEnumerable<DependencyNode> GetKnownDependies(ExtensionInfo extensionInfo);

        void Recalculate();

        IList<IAddonIdentifier> CreateDependencyChain(IAddonIdentifier identifierThatCausedLoad, ChangeType mode, List<IAddonIdentifier> baseExtensionList);
        /// <summary>
        /// Returns a bool and hands back the resulting identifiers through the out list tempList.
        /// </summary>
        bool SolveOrphanedDependencies(ICollection<ExtensionInfo> extentsionsMat, out List<IAddonIdentifier> tempList, IList<IAddonIdentifier> currentlyLoadedExtensions);
        IList<IAddonIdentifier> HandleDependenciesInAvailableExtensions(IList<IAddonIdentifier> baseExtensionList);
        void Notify();
    }
}
