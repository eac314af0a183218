/*
 * Models dependencies between equatable nodes and can order them into layers, find and break
 * cycles, and split them into separate groups. _nodes keeps registered nodes in insertion order,
 * and _dependencyMatrix maps each node to the set of nodes that depend on it; a node named only as
 * a dependency target gets a matrix entry without being registered. SortTopologically peels off
 * nodes with no remaining dependents and then reverses the layers. BreakCycles removes chosen
 * edges until FindCycles reports none, then restores the ones that no longer close a cycle.
 * BreakByComponents and BreakByComponentsUsed copy subsets of both structures into new graphs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Utils;

namespace Launcher.Extensions.Graphs
{
    /// <summary>
    /// Node identity comes from TNode's equality and hash code, so equal nodes count as one in
    /// _nodes, the matrix and every set returned.
    /// </summary>
    public class DependencyGraph<TNode> : ICloneable
        where TNode : IEquatable<TNode>
    {
        /// <summary>
        /// A read-only view over the live _nodes list, so Nodes shows later AddNode calls but
        /// callers cannot modify the list.
        /// </summary>
        readonly IReadOnlyCollection<TNode> _readOnlyNodes;

        public IEnumerable<TNode> Nodes
        {
            get { return _readOnlyNodes; }
        }

        /// <summary>
        /// Key is a node and value the nodes depending on it; after AddDependency(A, B) the entry
        /// for B contains A. Every registered node has an entry, but a key may be missing from
        /// _nodes.
        /// </summary>
        readonly Dictionary<TNode, ISet<TNode>> _dependencyMatrix = new Dictionary<TNode, ISet<TNode>>();
        readonly IList<TNode> _nodes = new List<TNode>();

        /// <summary>
        /// Fluent helper returned by AddNode that records edges around one node.
        /// </summary>
        public class DependecyBuilder
        {
            readonly DependencyGraph<TNode> _parent;
            readonly TNode _node;

            public DependecyBuilder(DependencyGraph<TNode> parent, TNode node)
            {
                _parent = parent;
                _node = node;
            }

            /// <summary>
            /// Records that the builder's node depends on the argument, which does not need to be
            /// registered.
            /// </summary>
            public DependecyBuilder DependsOn(TNode dependsOn)
            {
                _parent.AddDependency(_node, dependsOn);
                return this;
            }

            /// <summary>
            /// Records the reverse edge, with the argument depending on the builder's node, so the
            /// argument must already be registered or AddDependency throws.
            /// </summary>
            public DependecyBuilder IsDependencyFor(TNode node)
            {
                _parent.AddDependency(node, _node);
                return this;
            }
        }

        public DependencyGraph()
        {
            _readOnlyNodes = new ReadOnlyCollection<TNode>(_nodes);
        }

        /// <summary>
        /// Uses the given collections directly, without copying; Clone passes in fresh copies.
        /// </summary>
        protected DependencyGraph(IList<TNode> nodes, Dictionary<TNode, ISet<TNode>> dependencyMatrix)
        {
            _nodes = nodes;
            _dependencyMatrix = dependencyMatrix;
            _readOnlyNodes = new ReadOnlyCollection<TNode>(_nodes);
        }

        /// <summary>
        /// Adding a node that is already present changes nothing but still returns a builder for
        /// it; Contains is a linear scan of the list.
        /// </summary>
        public DependecyBuilder AddNode(TNode node)
        {
            if (!_nodes.Contains(node))
            {
                _nodes.Add(node);
                AddDependencyMatrix(node);
            }
            return new DependecyBuilder(this, node);
        }

        /// <summary>
        /// Throws ArgumentException for an unregistered dependent node; a repeated edge has no
        /// effect because the value is a hash set.
        /// </summary>
        public void AddDependency(TNode node, TNode dependsOn)
        {
            if (!_nodes.Contains(node))
            {
                throw new ArgumentException("Unknown node "+node, "node");
            }

            AddDependencyMatrix(dependsOn);
            _dependencyMatrix[dependsOn].Add(node);
        }

        private void AddDependencyMatrix(TNode dependsOn)
        {
            if (!_dependencyMatrix.ContainsKey(dependsOn))
            {
                _dependencyMatrix.Add(dependsOn, new HashSet<TNode>());
            }
        }

        /// <summary>
        /// Removes one edge per pass. Each pass recomputes all cycles, orders them by node count,
        /// lets selector choose one and edgeSelector choose one of its edges, and stops once none
        /// remain. The loop only ends when the selectors' removals leave the graph acyclic.
        /// </summary>
        public void BreakCycles(Func<DependencyGraph<TNode>, IEnumerable<DirectedCycle<TNode>>, DirectedCycle<TNode>> selector, Func<DependencyGraph<TNode>, IEnumerable<DirectedEdge<TNode>>, DirectedEdge<TNode>> edgeSelector)
        {
            var set = new List<DirectedEdge<TNode>>();
            while (true)
            {
                var cycles = FindCycles(_nodes).OrderBy(t => t.Nodes.Count).ToList();

                if (!cycles.Any())
                {
                    break;
                }
                var cycleForBreaking = selector(this, cycles);

                Console.WriteLine("Breaking cycle " + cycleForBreaking);
                var victimEdge = BreakCycle(cycleForBreaking, edgeSelector);


                set.Add(victimEdge);
            }

            // Re-adds each removed edge in removal order and keeps it only if the graph stays
            // acyclic. Example: if Y was cut from a cycle that also contains X, and X was cut
            // later from another cycle, re-adding Y closes nothing, so Y is kept.
            foreach (var directedEdge in set)
            {
                Console.WriteLine("Attempting to add {0} -> {1} back", directedEdge.StartNode, directedEdge.EndNode);
                // Throws if StartNode is not a registered node.
                AddDependency(directedEdge.StartNode, directedEdge.EndNode);
                if (FindCycles(Nodes).Any())
                {
                    Console.WriteLine("{0} -> {1}, makes cyclic graph", directedEdge.StartNode, directedEdge.EndNode);
                    RemoveDependency(directedEdge.StartNode, directedEdge.EndNode);
                }
            }


        }

        /// <summary>
        /// An edge StartNode -&gt; EndNode means StartNode depends on EndNode, the same reading
        /// AddDependency and RemoveDependency use.
        /// </summary>
        private DirectedEdge<TNode> BreakCycle(DirectedCycle<TNode> directedCycle, Func<DependencyGraph<TNode>, IEnumerable<DirectedEdge<TNode>>, DirectedEdge<TNode>> edgeSelector)
        {

            var victimEdge = edgeSelector(this, directedCycle.Edges);
            Console.WriteLine("Victim: {0} -> {1}", victimEdge.StartNode, victimEdge.EndNode);
            RemoveDependency(victimEdge.StartNode, victimEdge.EndNode);


            return victimEdge;
        }

        /// <summary>
        /// Does nothing when the target has no entry or the edge is absent.
        /// </summary>
        void RemoveDependency(TNode startNode, TNode endNode)
        {
            if (_dependencyMatrix.ContainsKey(endNode))
            {
                _dependencyMatrix[endNode].Remove(startNode);
            }
        }

        /// <summary>
        /// Each round takes the registered nodes that no undiscovered node depends on. Reversing at
        /// the end puts dependencies first, and nodes in one layer never depend on each other.
        /// Example: with A depending on B, round one yields {A}, round two {B}, and the result is
        /// [{B}, {A}].
        /// </summary>
        public IList<HashSet<TNode>> SortTopologically()
        {
            var discovered = new List<TNode>();
            var result = new List<HashSet<TNode>>();
            // The target is the number of matrix keys, which includes unregistered dependency
            // targets, while FindLeaves only returns registered nodes.
            while (discovered.Count < _dependencyMatrix.Count)
            {
                var leaves = FindLeaves(discovered);


                // A round with no progress while keys remain ends in CyclicDependencyException,
                // which lists the cycles found among the remaining keys and the keys themselves.
                if (leaves.Count == 0 && discovered.Count < _dependencyMatrix.Count)
                {
                    var nonDiscovered = _dependencyMatrix.Keys.Except(discovered).ToList();

                    var cycles = FindCycles(nonDiscovered);
                    throw new CyclicDependencyException(string.Format("cyclic dependecy in ({0}) with remaining ({1})", String.Join("; ", cycles), string.Join("; ", nonDiscovered)));
                }

                discovered.AddRange(leaves);
                result.Add(new HashSet<TNode>(leaves));

            }

            if (discovered.Count > _nodes.Count)
            {
                var missingNodes = FindMissingNodes(discovered);
                throw new MissingNodesException("missing nodes " + string.Join("; ", missingNodes));

            }

            result.Reverse();
            return result;
        }

        /// <summary>
        /// Runs the path search from each given node; a cycle is reached from every start that
        /// leads into it, and Distinct collapses the repeats using DirectedCycle's equality.
        /// </summary>
        IEnumerable<DirectedCycle<TNode>> FindCycles(IEnumerable<TNode> list)
        {
            var result = new List<IEnumerable<TNode>>();
            foreach (var node in list)
            {
                result.AddRange(FindCycles(node, new List<TNode>()));
            }
            return result.Select(t => new DirectedCycle<TNode>(t)).Distinct();
        }

        /// <summary>
        /// Depth-first walk along what each node depends on, adding one node to visited per step. A
        /// cycle is reported when the walk reaches visited's first element, which is the first
        /// dependency taken from the start node, not the start node itself. Example: with A and B
        /// depending on each other, starting at A gives [B], then [B, A], and reaching B again
        /// records [B, A]. Other repeats end the branch, so every simple path gets explored.
        /// </summary>
        IEnumerable<IEnumerable<TNode>> FindCycles(TNode node, IList<TNode> visited)
        {
            if (!_dependencyMatrix.ContainsKey(node))
            {
                return Enumerable.Empty<IEnumerable<TNode>>();
            }
            var result = new List<IEnumerable<TNode>>();
            var list = GetDependies(node);
            foreach (var nd in list)
            {
                if (visited.Contains(nd))
                {
                    if (object.Equals(visited.First(), nd))
                    {
                        result.Add(new List<TNode>(visited));
                    }
                }
                else
                {
                    var updatedVisited = new List<TNode>(visited) { nd };
                    var cycles = FindCycles(nd, updatedVisited);
                    if (cycles != null)
                    {
                        result.AddRange(cycles);
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// Returns the members of skip that are not registered nodes.
        /// </summary>
        ISet<TNode> FindMissingNodes(IEnumerable<TNode> skip)
        {
            return new HashSet<TNode>(skip.Where(node => !_nodes.Contains(node)));
        }

        /// <summary>
        /// Registered, undiscovered nodes all of whose dependents are already in skipList; the
        /// matrix indexer assumes each registered node has an entry.
        /// </summary>
        List<TNode> FindLeaves(ICollection<TNode> skipList)
        {
            return _nodes
                .Where(node => !skipList.Contains(node))
                .Select(node => new { node, count = _dependencyMatrix[node].Except(skipList).Count() })
                .Where(a => a.count == 0)
                .Select(a => a.node)
                .ToList();
        }

        /// <summary>
        /// Builds one graph per component from FindComponents, using the component's node set and
        /// copies of its matrix entries.
        /// </summary>
        public IEnumerable<DependencyGraph<TNode>> BreakByComponents()
        {
            var breakdownComponents = FindComponents();
            foreach (var component in breakdownComponents)
            {
                var dependencyGraph = new DependencyGraph<TNode>();
                foreach (var node in component.Item1)
                {
                    dependencyGraph.AddNode(node);
                    // Overwrites the empty entry AddNode just created with a copy of this graph's
                    // dependents set, so edits to the new graph leave this one untouched.
                    dependencyGraph._dependencyMatrix[node] = new HashSet<TNode>(_dependencyMatrix[node]);
                }
                yield return dependencyGraph;
            }
        }

        /// <summary>
        /// Groups the nodes that pass nodesFilter by what they transitively depend on. It builds a
        /// graph per group and trims each dependents set to that group's nodes, so no edge points
        /// outside it.
        /// </summary>
        public IEnumerable<DependencyGraph<TNode>> BreakByComponentsUsed(Func<TNode, bool> nodesFilter)
        {
            var breakdownComponents = BreakByComponentsUsed(_nodes.Where(nodesFilter));
            foreach (var nodes in breakdownComponents)
            {
                var dependencyGraph = new DependencyGraph<TNode>();
                foreach (var node in nodes)
                {
                    dependencyGraph.AddNode(node);
                    dependencyGraph._dependencyMatrix[node] = new HashSet<TNode>(_dependencyMatrix[node]);
                }

                foreach (var keyValuePair in dependencyGraph._dependencyMatrix)
                {
                    keyValuePair.Value.IntersectWith(dependencyGraph._nodes);
                }
                yield return dependencyGraph;
            }
        }

        /// <summary>
        /// For each start node, collects the node plus everything it transitively depends on, then
        /// merges any later set into an earlier set it overlaps. Example: if A needs {A, B}, C
        /// needs {C, B} and D needs {D}, the result is {A, B, C} and {D}.
        /// </summary>
        public IEnumerable<ISet<TNode>> BreakByComponentsUsed(IEnumerable<TNode> availableNodes)
        {
            var componentsByUsed = new List<ISet<TNode>>();
            foreach (var availableNode in availableNodes)
            {
                var discoveredNodes = new HashSet<TNode>();
                var nodeStack = new Stack<TNode>();

                nodeStack.Push(availableNode);

                while (nodeStack.Count > 0)
                {
                    var node = nodeStack.Pop();
                    if (!discoveredNodes.Contains(node))
                    {
                        discoveredNodes.Add(node);
                        // ToArray runs the dependency query before any push, and nodes already
                        // waiting on the stack are not pushed again.
                        var nodes = GetDependies(node).ToArray().Where(targetNode => !nodeStack.Contains(targetNode));
                        foreach (var n in nodes)
                        {
                            nodeStack.Push(n);
                        }
                    }
                }
                componentsByUsed.Add(discoveredNodes);
            }
            for (int i = 0; i < componentsByUsed.Count; i++)
            {
                for (int j = i + 1; j < componentsByUsed.Count; j++)
                {
                    if (componentsByUsed[i] != null && componentsByUsed[j] != null)
                    {
                        if (componentsByUsed[i].Overlaps(componentsByUsed[j]))
                        {
                            componentsByUsed[i].UnionWith(componentsByUsed[j]);
                            // Setting j to null instead of removing it keeps indices stable inside
                            // the pairwise loops; the nulls are filtered out on return.
                            componentsByUsed[j] = null;
                        }
                    }

                }
            }
            return componentsByUsed.Where(t => t != null).ToList();


        }

        /// <summary>
        /// Finds weakly connected components by walking both what a node depends on and what
        /// depends on it, so each node lands in one component. Nodes already grouped are skipped as
        /// start points, and Item2 holds the members with no dependents.
        /// </summary>
        internal IEnumerable<Tuple<ISet<TNode>, ISet<TNode>>> FindComponents()
        {
            var discoveredComponents = new List<Tuple<ISet<TNode>, ISet<TNode>>>();
            foreach (var node in _nodes)
            {
                if (!discoveredComponents.Any(t => t.Item1.Contains(node)))
                {
                    ISet<TNode> discoveredNodes = new HashSet<TNode>();
                    var nodeStack = new Stack<TNode>();
                    nodeStack.Push(node);

                    while (nodeStack.Count > 0)
                    {
                        var currentNode = nodeStack.Pop();
                        if (!discoveredNodes.Contains(currentNode))
                        {
                            discoveredNodes.Add(currentNode);

                            foreach (var n in GetDependies(currentNode))
                            {
                                nodeStack.Push(n);
                            }

                            foreach (var n in GetDependencies(currentNode).Where(targetNode => !nodeStack.Contains(targetNode)))
                            {
                                nodeStack.Push(n);
                            }

                        }
                    }
                    discoveredComponents.Add(Tuple.Create(discoveredNodes, FindLeaves2(discoveredNodes)));
                }
            }
            return discoveredComponents;
        }

        /// <summary>
        /// Returns the live set of nodes that depend on n rather than a copy, so changing it
        /// changes the graph; an unknown n throws KeyNotFoundException from the dictionary indexer.
        /// </summary>
        public ISet<TNode> GetDependencies(TNode n)
        {
            return _dependencyMatrix[n];
        }

        /// <summary>
        /// Finds what n depends on by scanning every matrix entry for n, so each call takes time
        /// linear in the number of keys.
        /// </summary>
        IEnumerable<TNode> GetDependies(TNode n)
        {
            return _dependencyMatrix.Where(t => t.Value.Contains(n)).Select(t => t.Key).Distinct();
        }

        /// <summary>
        /// Everything n transitively depends on, excluding n even when a cycle leads back to it. A
        /// popped node that still appears lower on the stack is skipped, so only its last copy gets
        /// expanded, and nodes already in the result are not expanded again.
        /// </summary>
        public IEnumerable<TNode> GetDependiesAllTheWay(TNode n)
        {
            var stack = new Stack<TNode>();
            stack.Push(n);
            var result = new List<TNode>();
            while (stack.Any())
            {
                var node = stack.Pop();
                if (result.Contains(node) || stack.Contains(node))
                {
                    continue;
                }
                if (!object.Equals(node, n))
                {
                    result.Add(node);
                }
                GetDependies(node).Apply(d => stack.Push(d));
            }
            return result;
        }

        /// <summary>
        /// The same walk over dependents, giving every node that directly or indirectly depends on
        /// n.
        /// </summary>
        public IEnumerable<TNode> GetDependenciesAllTheWay(TNode n)
        {
            var stack = new Stack<TNode>();
            stack.Push(n);
            var result = new List<TNode>();
            while (stack.Any())
            {
                var node = stack.Pop();
                if (result.Contains(node) || stack.Contains(node))
                {
                    continue;
                }
                if (!object.Equals(node, n))
                {
                    result.Add(node);
                }
                GetDependencies(node).Apply(d => stack.Push(d));
            }
            return result;
        }


        /// <summary>
        /// Members of the given set that nothing depends on.
        /// </summary>
        ISet<TNode> FindLeaves2(ISet<TNode> discovered)
        {
            return new HashSet<TNode>(discovered.Where(n => _dependencyMatrix[n].Count == 0));
        }

        /// <summary>
        /// One line per registered node in the form "node &lt;- its dependents".
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (var node in _nodes)
            {
                sb.AppendFormat("{0} <- {1}", node, string.Join("; ", _dependencyMatrix[node])).AppendLine();

            }
            return sb.ToString();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Copies the node list and every dependents set, so edits to the clone do not affect this
        /// graph; the node objects themselves are shared.
        /// </summary>
        public DependencyGraph<TNode> Clone()
        {
            return new DependencyGraph<TNode>(new List<TNode>(_nodes), _dependencyMatrix.ToDictionary(kv => kv.Key, kv => (ISet<TNode>)new HashSet<TNode>(kv.Value)));
        }

        /// <summary>
        /// Number of nodes that depend on n.
        /// </summary>
        public int GetInCount(TNode n)
        {
            return GetDependencies(n).Count();
        }
        /// <summary>
        /// Number of nodes n depends on.
        /// </summary>
        public int GetOutCount(TNode n)
        {
            return GetDependies(n).Count();
        }

        /// <summary>
        /// Dependents minus dependencies; for example, 3 dependents and 1 dependency give 2, and
        /// the value is negative when a node depends on more nodes than depend on it.
        /// </summary>
        public int GetNodeCost(TNode n)
        {
            return GetInCount(n) - GetOutCount(n);
        }

        /// <summary>
        /// ToList takes a snapshot of the registered nodes before the search runs.
        /// </summary>
        public IEnumerable<DirectedCycle<TNode>> GetCycles()
        {
            return  FindCycles(Nodes.ToList());
        }
    }
}
