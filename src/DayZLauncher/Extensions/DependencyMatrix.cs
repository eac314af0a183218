/*
 * Builds dependency data for the extensions returned by the supplied delegate. Recalculate matches
 * every declared dependency to the extensions' Steam published ids, then builds a per-extension
 * dependency list and a breadth-first node graph that also holds unresolved Steam items. It swaps
 * all three maps in together under one lock and then raises Recalculated. The query methods copy a
 * map reference under that lock and read it afterwards without locking, so each one works on a
 * single complete snapshot. Until Recalculate has run, every map is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Graphs;
using Launcher.Extensions.Models;
using log4net;
using Utils;

namespace Launcher.Extensions
{
	public class DependencyMatrix
	{
		private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

		/// <summary>
		/// Invoked anew by Recalculate() and by GetGraph on each use, so each sees the extension
		/// set current at that moment.
		/// </summary>
		private readonly Func<IEnumerable<ExtensionInfo>> _getExtensions;
		/// <summary>
		/// Consulted only by GetDependies, to leave out dependents that are not loaded.
		/// </summary>
		private readonly Func<IAddonIdentifier, bool> _isLoaded;

		public DependencyMatrix(
			[NotNull] Func<IEnumerable<ExtensionInfo>> getExtensions,
			[NotNull] Func<IAddonIdentifier, bool> isLoaded)
		{
			if (getExtensions == null)
			{
				throw new ArgumentNullException("getExtensions");
			}

			if (isLoaded == null)
			{
				throw new ArgumentNullException("isLoaded");
			}

			_getExtensions = getExtensions;
			_isLoaded = isLoaded;
		}

		public event EventHandler Recalculated;

		/// <summary>
		/// Guards only the replacing and copying of the three map references; a map is never locked
		/// while it is being read.
		/// </summary>
		private readonly object _dependencyKey = new object();
		/// <summary>
		/// Adjacency list from each node to its direct dependencies; keys are unique by Identifier
		/// because DependencyNode equality compares only that.
		/// </summary>
		private IDictionary<DependencyNode, List<DependencyNode>> _dependencyNodes = new Dictionary<DependencyNode, List<DependencyNode>>();
		/// <summary>
		/// Each distinct dependency definition seen in the last recalculation, mapped to every
		/// extension that satisfies it, possibly none.
		/// </summary>
		private IDictionary<DependecyInfo, List<ExtensionInfo>> _dependencySatisfactions = new Dictionary<DependecyInfo, List<ExtensionInfo>>();
		private IDictionary<ExtensionInfo, List<ExtensionInfo>> _extensionDependySatisfaction = new Dictionary<ExtensionInfo, List<ExtensionInfo>>();

		/// <summary>
		/// Nodes come from the current extension list but edges come from the last recalculation,
		/// so an extension added since then appears without edges.
		/// </summary>
		public DependencyGraph<ExtensionInfo> GetGraph()
		{
			IDictionary<ExtensionInfo, List<ExtensionInfo>> dependencySatisfactions;
			lock (_dependencyKey)
			{
				dependencySatisfactions = _extensionDependySatisfaction;
			}

			var result = new DependencyGraph<ExtensionInfo>();
			foreach (ExtensionInfo ext in _getExtensions())
			{
				result.AddNode(ext);
				if (dependencySatisfactions.ContainsKey(ext))
				{
					foreach (ExtensionInfo extensionInfo in dependencySatisfactions[ext])
					{
						result.AddDependency(ext, extensionInfo);
					}
				}
			}

			return result;
		}

		public DependencyGraph<DependencyNode> GetDependencyGraph()
		{
			IDictionary<DependencyNode, List<DependencyNode>> depencyNodes;
			lock (_dependencyKey)
			{
				depencyNodes = _dependencyNodes;
			}

			// Every node is added before any edge, so both ends of each edge are already in the
			// graph when AddDependency runs.
			var result = new DependencyGraph<DependencyNode>();
			foreach (var node in depencyNodes)
			{
				result.AddNode(node.Key);
			}

			foreach (var node in depencyNodes)
			{
				foreach (DependencyNode extensionInfo in depencyNodes[node.Key])
				{
					result.AddDependency(node.Key, extensionInfo);
				}
			}

			return result;
		}

		public void Recalculate()
		{
			Recalculate(_getExtensions().ToList());
		}

		private void Recalculate(List<ExtensionInfo> extensions)
		{
			Logger.Debug("Recalculate...");
			// Distinct keeps each definition once, so the Add in the first pass never meets a
			// duplicate key.
			var allDependecies = extensions
				.SelectMany(t => t.DependencyDefinitions)
				.Distinct();

			var tempDependencySatisfactions = new Dictionary<DependecyInfo, List<ExtensionInfo>>();
			// First pass, map dependencies to known extensions
			foreach (var dd in allDependecies)
			{
				var satisfiedBy = extensions
					.Where(ext => IsSatisfied(ext, dd))
					.ToList();

				// Non-Steam definitions get an empty list here, so they always count as
				// unsatisfied.
				tempDependencySatisfactions.Add(dd, satisfiedBy);
			}

			// Second pass, convert dependencies into extension mappings
			var tempExtensionDependySatisfaction = new Dictionary<ExtensionInfo, List<ExtensionInfo>>();
			foreach (ExtensionInfo ext in extensions)
			{
				tempExtensionDependySatisfaction.Add(ext, new List<ExtensionInfo>());
				foreach (DependecyInfo dependecy in ext.DependencyDefinitions)
				{
					// Only the first satisfying extension is used, and other extensions with the
					// same published id are ignored; an unsatisfied dependency adds nothing to
					// this list.
					var e = tempDependencySatisfactions[dependecy].FirstOrDefault();
					if (e != null)
					{
						tempExtensionDependySatisfaction[ext].Add(e);
					}
				}
			}

			var tempDependencyNodes = new Dictionary<DependencyNode, List<DependencyNode>>();
			{
				// Create Root Nodes
				tempDependencyNodes.Clear();
				foreach (var ext in extensions)
				{
					var key = DependencyNode.FromExtension(ext);
					// Two extensions with the same Identifier make this Add throw
					// ArgumentException, because the nodes compare equal.
					tempDependencyNodes.Add(key, new List<DependencyNode>());
				}

				// Create Dependies Nodes
				var queue = new Queue<DependencyNode>(tempDependencyNodes
					.Select(t => t.Key)
					.ToList());
				while (queue.Any())
				{
					var dependentNode = queue.Dequeue();

					// Unknown nodes have no Extension, so they are leaves and the walk stops at
					// them.
					if (dependentNode.Extension != null)
					{
						// Example: if A declares Steam item 5 and B's storage has published id 5,
						// A gets an edge to B's node; if no extension has id 5, A gets an edge to
						// a new unknown node for id 5.
						var dependiesNodes = dependentNode
							.Extension.DependencyDefinitions.OfType<SteamDependencyInfo>()
							.Select(dd => new
							{
								dd,
								extension = tempDependencySatisfactions[dd].FirstOrDefault()
							})
							.Select(a => a.extension != null
								? DependencyNode.FromExtension(a.extension) : DependencyNode.From(a.dd));

						foreach (var dependiesNode in dependiesNodes)
						{
							// A node is enqueued only when it is first added, so each node is
							// expanded once. Resolved extensions already exist as roots, so only
							// unknown nodes are added here.
							if (!tempDependencyNodes.ContainsKey(dependiesNode))
							{
								tempDependencyNodes.Add(dependiesNode, new List<DependencyNode>());
								queue.Enqueue(dependiesNode);
							}

							// An extension that declares the same item twice gets a repeated edge,
							// and GetDependenciesCount counts it twice.
							tempDependencyNodes[dependentNode].Add(dependiesNode);
						}
					}
				}
			}

			// All three maps are replaced together, so a reader never mixes results from two runs.
			lock (_dependencyKey)
			{
				_dependencySatisfactions = tempDependencySatisfactions;
				_extensionDependySatisfaction = tempExtensionDependySatisfaction;
				_dependencyNodes = tempDependencyNodes;
			}

			// Raised after the swap, so handlers already read the new maps.
			Recalculated.Raise(this, EventArgs.Empty);
		}

		/// <summary>
		/// Matches only a Steam dependency against an extension stored on Steam, comparing
		/// published ids; any other combination gives false.
		/// </summary>
		private static bool IsSatisfied(ExtensionInfo extension, DependecyInfo dependecy)
		{
			if (!(dependecy is SteamDependencyInfo))
			{
				return false;
			}

			SteamDependencyInfo coerced = (SteamDependencyInfo)dependecy;

			if (!(extension.StorageInfo is SteamStorageInfo))
			{
				return false;
			}

			return ((SteamStorageInfo)extension.StorageInfo).PublishedId == coerced.ItemPublishedId;
		}

		/// <summary>
		/// True only if the last recalculation found at least one extension for dd; a definition it
		/// never saw gives false.
		/// </summary>
		public bool IsSatisfied(DependecyInfo dd)
		{
			return _dependencySatisfactions.ContainsKey(dd) && _dependencySatisfactions[dd].Any();
		}

		/// <summary>
		/// Counts direct outgoing edges, including unknown dependencies and repeated edges; an
		/// extension missing from the last snapshot gives 0.
		/// </summary>
		public int GetDependenciesCount(ExtensionInfo extension)
		{
			IDictionary<DependencyNode, List<DependencyNode>> depencyNodes;
			lock (_dependencyKey)
			{
				depencyNodes = _dependencyNodes;
			}

			if (!depencyNodes.ContainsKey(DependencyNode.FromExtension(extension)))
			{
				return 0;
			}

			return depencyNodes[DependencyNode.FromExtension(extension)].Count;
		}

		/// <summary>
		/// Counts dependents: nodes whose lists contain this extension's node, matched by
		/// Identifier, and whose own identifier passes _isLoaded.
		/// </summary>
		internal int GetDependies(ExtensionInfo extensionInfo)
		{
			IDictionary<DependencyNode, List<DependencyNode>> depencyNodes;
			lock (_dependencyKey)
			{
				depencyNodes = _dependencyNodes;
			}

			return depencyNodes
					.Where(t =>
						t.Value.Contains(DependencyNode.FromExtension(extensionInfo)) &&
						_isLoaded(t.Key.Identifier))
					.Select(t => t.Key)
					.ToList()
					.Count;
		}

		/// <summary>
		/// Same count as GetDependies, without the loaded filter.
		/// </summary>
		internal int GetKnownDependies(ExtensionInfo extensionInfo)
		{
			IDictionary<DependencyNode, List<DependencyNode>> depencyNodes;
			lock (_dependencyKey)
			{
				depencyNodes = _dependencyNodes;
			}

			return depencyNodes
					.Where(t => t.Value.Contains(DependencyNode.FromExtension(extensionInfo)))
					.Select(t => t.Key)
					.ToList()
					.Count;
		}

		/// <summary>
		/// Returns the same dependents that GetKnownDependies counts, as a list built once against
		/// the snapshot.
		/// </summary>
		public IEnumerable<DependencyNode> GetKnownDependiesList(ExtensionInfo extensionInfo)
		{
			IDictionary<DependencyNode, List<DependencyNode>> depencyNodes;
			lock (_dependencyKey)
			{
				depencyNodes = _dependencyNodes;
			}

			return depencyNodes
					.Where(t => t.Value.Contains(DependencyNode.FromExtension(extensionInfo)))
					.Select(t => t.Key)
					.ToList();
		}
	}
}
