/*
 * Works out which extensions must change alongside a load or unload, and in what order to process
 * them. It builds on a DependencyMatrix created in Initialize from the extension manager's
 * extensions and the load manager's IsLoaded check. Simple queries go straight to the matrix,
 * while the chain methods first recalculate it, split one of its graphs into components that touch
 * the given identifiers, and read dependencies or unknown nodes from them. Choices go to
 * subscribers through DependencyChangeByUnload, whose handler picks a resolution, and
 * DependencyChangeByLoad. Initialize must run first, because every other method reaches the
 * matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Launcher.Extensions.Graphs;
using Launcher.Extensions.Models;

using Utils;

namespace Launcher.Extensions {
    public class DependencyManager : IDependencyManager {
        /// <summary>
        /// Created only in Initialize and null until then.
        /// </summary>
        private DependencyMatrix _dependencyMatrix;
        private IExtensionManager _extensionManager;

        /// <summary>
        /// Raised from DependencyMatrixOnRecalculated, so it follows every Recalculated event of
        /// the matrix, including recalculations started by the chain methods below.
        /// </summary>
        public event EventHandler DependencyChanged;

        /// <summary>
        /// Raised by SolveOrphanedDependencies, which reads Resolution and SelectedToUnload back
        /// from the args after Raise returns.
        /// </summary>
        public event EventHandler<DependencyChangeByUnloadEventArgs> DependencyChangeByUnload;

        /// <summary>
        /// Raised by CreateDependencyChain when detection finds missing nodes or extensions
        /// available for load; the order it returns does not depend on the handler.
        /// </summary>
        public event EventHandler<DependencyChangeByLoadEventArgs> DependencyChangeByLoad;

        public bool IsSatisfied(DependecyInfo di) {
            return _dependencyMatrix.IsSatisfied(di);
        }

        /// <summary>
        /// These count and list queries forward to the matrix without recalculating, so they
        /// reflect the last Recalculate.
        /// </summary>
        public int GetDependiesCount(ExtensionInfo extensionInfo) {
            return _dependencyMatrix.GetDependies(extensionInfo);
        }

        public int GetKnownDependiesCount(ExtensionInfo extensionInfo) {
            return _dependencyMatrix.GetKnownDependies(extensionInfo);
        }

        public IEnumerable<DependencyNode> GetKnownDependies(ExtensionInfo extensionInfo) {
            return _dependencyMatrix.GetKnownDependiesList(extensionInfo);
        }

        public void Recalculate() {
            _dependencyMatrix.Recalculate();
        }

        public int GetDependenciesCount(ExtensionInfo extensionInfo) {
            return _dependencyMatrix.GetDependenciesCount(extensionInfo);
        }

        /// <summary>
        /// Both arguments are checked before any field is set, so a failed call leaves the manager
        /// uninitialized.
        /// </summary>
        public void Initialize([NotNull] IExtensionManager extensionManager, [NotNull] ILoadedExtensionsManager loadManager) {
            if(extensionManager == null) {
                throw new ArgumentNullException("extensionManager");
            }
            if(loadManager == null) {
                throw new ArgumentNullException("loadManager");
            }

            _extensionManager = extensionManager;
            // The extensions are passed as a lambda, so the matrix reads ObservableExtensions each
            // time it invokes it rather than a value captured here.
            _dependencyMatrix = new DependencyMatrix(() => _extensionManager.ObservableExtensions, loadManager.IsLoaded);
            _dependencyMatrix.Recalculated += DependencyMatrixOnRecalculated;
        }

        /// <summary>
        /// Logs the recalculation and republishes it as DependencyChanged with this manager as
        /// sender.
        /// </summary>
        void DependencyMatrixOnRecalculated(object sender, EventArgs eventArgs) {
            Logger.Debug("DependencyMatrixOnRecalculated");
            DependencyChanged.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Previews without raising events: the originators are appended to a copy of the loaded
        /// list, and that copy becomes the base list for detection.
        /// </summary>
        public DependencyDetectionResult PreviewDependencyChain(ICollection<IAddonIdentifier> changeOriginators, ChangeType mode,
            IList<IAddonIdentifier> baseExtensionList, IList<IAddonIdentifier> currentlyLoadedExtensions) {
            if(changeOriginators == null) {
                throw new ArgumentNullException("changeOriginators");
            }

            // Recalculates first so the graph reflects the current extension and load state.
            _dependencyMatrix.Recalculate();

            var dependencyGraph = _dependencyMatrix.GetDependencyGraph();

            var tempList = new List<IAddonIdentifier>(currentlyLoadedExtensions);

            tempList.AddRange(changeOriginators);

            return DetectMissingAndUnloadedDepenencies(changeOriginators, mode, tempList, dependencyGraph);
        }

        /// <summary>
        /// Returns false only when the handler cancels, leaving tempList an unchanged copy of the
        /// loaded list. Example: loaded [A,B,C], extensions {A}, orphans {B}: UnloadAll gives [C],
        /// and UnloadSelected with nothing selected gives [B,C].
        /// </summary>
        public bool SolveOrphanedDependencies(ICollection<ExtensionInfo> extensions, out List<IAddonIdentifier> tempList, IList<IAddonIdentifier> currentlyLoadedExtensions) {
            tempList = new List<IAddonIdentifier>(currentlyLoadedExtensions);
            _dependencyMatrix.Recalculate();
            var toBeUnloaded = FindOrphandedDependencies(extensions, currentlyLoadedExtensions);
            if(toBeUnloaded.Any()) {
                var args = new DependencyChangeByUnloadEventArgs(extensions, toBeUnloaded);
                DependencyChangeByUnload.Raise(this, args);
                if(args.Resolution == DependencyChangeByUnloadResolution.Cancel) {
                    return false;
                }

                foreach(var extensionInfo in extensions) {
                    // List.Remove drops only the first occurrence of each identifier.
                    tempList.Remove(extensionInfo.Identifier);
                }
                if(args.Resolution == DependencyChangeByUnloadResolution.UnloadAll) {
                    tempList.RemoveAll(a => toBeUnloaded.Select(t => t.Identifier).Contains(a));
                } else if(args.Resolution == DependencyChangeByUnloadResolution.UnloadSelected && args.SelectedToUnload.Any()) {
                    tempList.RemoveAll(a => args.SelectedToUnload.Select(t => t.Identifier).Contains(a));
                }
            } else {
                // With no orphans no event is raised, and only the requested extensions are
                // removed.
                foreach(var extensionInfo in extensions) {
                    tempList.Remove(extensionInfo.Identifier);
                }
            }
            return true;
        }

        public void Notify() {
            Recalculate();
        }

        /// <summary>
        /// Gathers what GetDependenciesAllTheWay reports for each extension, keeps only loaded
        /// identifiers, and lets the set merge nodes shared by several extensions.
        /// </summary>
        private ISet<ExtensionInfo> FindOrphandedDependencies([NotNull] IEnumerable<ExtensionInfo> extensions, IList<IAddonIdentifier> currentlyLoadedExtensions) {
            if(extensions == null) {
                throw new ArgumentNullException("extensions");
            }
            return extensions.SelectMany(extension => _dependencyMatrix.GetGraph().GetDependenciesAllTheWay(extension))
                .Where(t => currentlyLoadedExtensions.Contains(t.Identifier))
                .ToHashSet();
        }

        /// <summary>
        /// A null identifier becomes an empty originator list, so detection falls back to selecting
        /// components by the base list.
        /// </summary>
        public IList<IAddonIdentifier> CreateDependencyChain(IAddonIdentifier identifierThatCausedLoad, ChangeType mode, List<IAddonIdentifier> baseExtensionList) {
            var tempList = identifierThatCausedLoad == null
                ? new IAddonIdentifier[0]
                : new[] { identifierThatCausedLoad };
            return CreateDependencyChain(tempList, mode, baseExtensionList);
        }

        /// <summary>
        /// Detection only decides whether DependencyChangeByLoad is raised; the returned order
        /// comes from ordering baseExtensionList alone.
        /// </summary>
        private IList<IAddonIdentifier> CreateDependencyChain([NotNull] ICollection<IAddonIdentifier> changeOriginators, ChangeType mode, IList<IAddonIdentifier> baseExtensionList) {
            if(changeOriginators == null) {
                throw new ArgumentNullException("changeOriginators");
            }
            if(baseExtensionList == null) {
                throw new ArgumentNullException("baseExtensionList");
            }

            _dependencyMatrix.Recalculate();

            var dependencyGraph = _dependencyMatrix.GetDependencyGraph();

            var result = DetectMissingAndUnloadedDepenencies(changeOriginators, mode, baseExtensionList, dependencyGraph);

            var resultList = result.AvailableForLoad;

            if(result.MissingNodes.Any() || resultList.Any()) {
                DependencyChangeByLoad.Raise(this, new DependencyChangeByLoadEventArgs(null, result.AllDependencies, changeOriginators));
            }

            // Uses the copying overload, which leaves the caller's list untouched.
            return HandleDependenciesInAvailableExtensions(baseExtensionList);
        }

        /// <summary>
        /// Works on the caller's baseExtensionList directly: it appends identifiers from the
        /// relevant components and removes each one it emits, so afterwards the list holds only
        /// what could not be ordered. The order is appended to resultList, which is also returned.
        /// </summary>
        public IList<IAddonIdentifier> HandleDependenciesInAvailableExtensions(IList<IAddonIdentifier> baseExtensionList, List<IAddonIdentifier> resultList) {
            var graph = _dependencyMatrix.GetGraph();
            // Splits the graph with the predicate and keeps only the components that contain at
            // least one base identifier.
            var subGraphs =
                graph.BreakByComponentsUsed(x => baseExtensionList.ToList().Contains(x.Identifier))
                    .Where(t => t.Nodes.Select(n => n.Identifier).ToHashSet().Any(baseExtensionList.Contains))
                    .ToList();

            foreach(var subGraph in subGraphs) {
                // Breaks each component's cycles before sorting, taking the first candidate
                // offered in each callback.
                subGraph.BreakCycles(
                    (g, l) => l.FirstOrDefault()
                    , (g, e) => e.FirstOrDefault());
            }

            // Component members that are not in the base list are appended, so they are ordered
            // too.
            var removed = subGraphs.SelectMany(t => t.Nodes).Select(t => t.Identifier)
                .Except(baseExtensionList);
            baseExtensionList.AddRange(removed);

            // Each component contributes its topological sort, as lists of identifiers, to the
            // ordering that GetReachable and Take query below.
            var artificialOrdering = new Orderning(
                subGraphs.ToDictionary(c => c, c => c.SortTopologically())
                    .Select(order => order.Value.Select(t => new List<IAddonIdentifier>(t.Select(s => s.Identifier))))
                );

            // selector indexes the pending identifier under examination; it resets to 0 after each
            // emission, so the scan restarts from the front.
            int selector = 0;
            while(baseExtensionList.Any()) {
                if(selector >= baseExtensionList.Count) {
                    break;
                }
                // If what GetReachable yields first is still pending, it is emitted before the
                // examined identifier. For example, with pending [A,B] and GetReachable(A)
                // starting with B, B goes first.
                var reachable = artificialOrdering.GetReachable(baseExtensionList[selector]).ToList();
                if(!reachable.Any()) {
                    // When nothing is reachable, all remaining identifiers are emitted in their
                    // current order and the loop ends.
                    resultList.AddRange(baseExtensionList);
                    break;
                }
                var first = reachable.FirstOrDefault();
                IAddonIdentifier addonIdentifier = first != null && baseExtensionList.Contains(first)
                    ? first
                    : baseExtensionList.Where(r => reachable.Contains(r)).Skip(selector).FirstOrDefault();
                if(addonIdentifier != null) {
                    resultList.Add(addonIdentifier);
                    baseExtensionList.Remove(addonIdentifier);
                    // Take tells the ordering the identifier is done, so later GetReachable calls
                    // account for it.
                    artificialOrdering.Take(addonIdentifier);

                    selector = 0;
                } else {
                    // If nothing was chosen, examines the next identifier; once selector passes
                    // the end, the loop stops and the rest stays unemitted.
                    selector++;
                }
            }

            return resultList;
        }

        /// <summary>
        /// Shared by the recalculation debug message and the errors caught while ordering.
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(DependencyManager));

        /// <summary>
        /// Orders copies of the input, so the caller's list is not modified.
        /// </summary>
        public IList<IAddonIdentifier> HandleDependenciesInAvailableExtensions(IList<IAddonIdentifier> baseExtensionList) {
            var resultList = new List<IAddonIdentifier>();
            var beCopy = new List<IAddonIdentifier>(baseExtensionList);
            baseExtensionList = new List<IAddonIdentifier>(baseExtensionList);
            var graph = _dependencyMatrix.GetGraph();
            var subGraphs =
                graph.BreakByComponentsUsed(x => baseExtensionList.Contains(x.Identifier))
                    .Where(t => t.Nodes.Select(n => n.Identifier).ToHashSet().Any(baseExtensionList.Contains))
                    .ToList();

            foreach(var subGraph in subGraphs) {
                subGraph.BreakCycles(
                    (g, l) => l.FirstOrDefault()
                    , (g, e) => e.FirstOrDefault());
            }

            var removed = subGraphs.SelectMany(t => t.Nodes).Select(t => t.Identifier)
                .Except(baseExtensionList);
            baseExtensionList.AddRange(removed);

            var artificialOrdering = new Orderning(
                subGraphs.ToDictionary(c => c, c => c.SortTopologically())
                    .Select(order => order.Value.Select(t => new List<IAddonIdentifier>(t.Select(s => s.Identifier))))
                );

            // Any exception is logged and the partial order kept; the fix-up after the catch still
            // adds back the input identifiers.
            try {
                int selector = 0;
                while(baseExtensionList.Any()) {
                    if(selector >= baseExtensionList.Count) {
                        break;
                    }
                    var reachable = artificialOrdering.GetReachable(baseExtensionList[selector]).ToList();
                    if(!reachable.Any()) {
                        resultList.AddRange(baseExtensionList);
                        break;
                    }
                    var first = reachable.FirstOrDefault();
                    IAddonIdentifier addonIdentifier = first != null && baseExtensionList.Contains(first)
                        ? first
                        : baseExtensionList.Where(r => reachable.Contains(r)).Skip(selector).FirstOrDefault();
                    if(addonIdentifier != null) {
                        resultList.Add(addonIdentifier);
                        baseExtensionList.Remove(addonIdentifier);
                        artificialOrdering.Take(addonIdentifier);

                        selector = 0;
                    } else {
                        selector++;
                    }
                }
            } catch(Exception e) {
                Logger.Error(e);
            }

            // Drops identifiers added from the components, then appends input identifiers never
            // emitted, in input order. Example: input [A,B], a component adds C, and the loop
            // emits [C,A] then stops: filtering gives [A], and appending gives [A,B].
            resultList.RemoveAll(t => !beCopy.Any(s => Equals(s, t)));
            resultList.AddRange(beCopy.Except(resultList));
            return resultList;
        }

        /// <summary>
        /// Result parts: unknown nodes of the chosen components, identifiers outside the base list
        /// from the GetGraph components, and all nodes GetDependiesAllTheWay reaches from the
        /// originators in dependencyGraph.
        /// </summary>
        private DependencyDetectionResult DetectMissingAndUnloadedDepenencies(ICollection<IAddonIdentifier> changeOriginators,
            ChangeType mode, IList<IAddonIdentifier> baseExtensionList, DependencyGraph<DependencyNode> dependencyGraph) {
            var origin = dependencyGraph.BreakByComponentsUsed(x => baseExtensionList.ToList().Contains(x.Identifier)).ToList();

            var subGraphs = origin.Where(t => t.Nodes.Select(n => n.Identifier).ToHashSet().Any(baseExtensionList.Contains));

            // For Add and LoadBatch with originators, it selects the components that contain an
            // originator instead; other modes keep the base-list selection.
            if(changeOriginators.Any()) {
                switch(mode) {
                case ChangeType.Add:
                case ChangeType.LoadBatch:

                    subGraphs = origin.Where(t => t.Nodes.Select(n => n.Identifier).ToHashSet().Any(changeOriginators.Contains));
                    break;
                default:
                    break;
                }
            }

            var subGraphsList = subGraphs.ToList();
            bool unknown = subGraphsList.SelectMany(t => t.Nodes).Any(t => t.IsUnknown);
            var unknowns = new List<DependencyNode>();
            if(unknown) {
                unknowns.AddRange(subGraphsList.SelectMany(t => t.Nodes).Where(t => t.IsUnknown));
            }

            // This pass uses GetGraph instead of the graph passed in, and breaks cycles the same
            // way as the ordering methods.
            var kGraphs = _dependencyMatrix.GetGraph().BreakByComponentsUsed(x => baseExtensionList.ToList().Contains(x.Identifier))
                .Where(t => t.Nodes.Select(n => n.Identifier).ToHashSet().Any(baseExtensionList.Contains))
                .ToList();
            //cycle
            kGraphs.Apply(subGraph => {
                subGraph.BreakCycles(
                    (g, l) => l.FirstOrDefault()
                    , (g, e) => e.FirstOrDefault());
            });
            var additionalInfoToBeUnloaded =
                (kGraphs.SelectMany(t => t.Nodes))
                    .Select(t => t.Identifier)
                    .Except(baseExtensionList)
                    .ToList();

            // An originator with no node in dependencyGraph contributes nothing to the dependency
            // set.
            var changeOriginatorsNodes = dependencyGraph.Nodes.Where(t => changeOriginators.Any(c => Equals(t.Identifier, c))).ToHashSet();

            var resultNodes = changeOriginatorsNodes.SelectMany(dependencyGraph.GetDependiesAllTheWay) ;

            return new DependencyDetectionResult(unknowns, additionalInfoToBeUnloaded, resultNodes.ToHashSet());
        }
    }
}
