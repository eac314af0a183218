/*
 * Represents a directed cycle as an ordered node list. It yields the cycle's edges, including the
 * closing edge back to the start, and treats two cycles as equal when one is a rotation of the
 * other.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Launcher.Extensions.Graphs
{
    public class DirectedCycle<TNode> where TNode : IEquatable<TNode>
    {
        public IList<TNode> Nodes { get; set; }

        public IEnumerable<DirectedEdge<TNode>> Edges
        {
            get
            {
                // Links each node to its successor. The final yield closes the loop from the last
                // node to the first, so one node gives a single self-edge and N nodes give N
                // edges.
                for (var i = 0; i < (Nodes.Count - 1); i++)
                {
                    yield return new DirectedEdge<TNode>(Nodes[i], Nodes[i + 1]);
                }
                yield return new DirectedEdge<TNode>(Nodes[ Nodes.Count - 1], Nodes[0]);
            }
        }

        public override string ToString()
        {
            return string.Join(" -> ", Nodes);
        }

        public DirectedCycle(IEnumerable<TNode> nodes)
        {
            Nodes = nodes.ToList();
        }


        protected bool Equals(DirectedCycle<TNode> other)
        {
            return Equals(Nodes, other.Nodes);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            var other = (DirectedCycle<TNode>) obj;
            if (other.Nodes.Count != Nodes.Count) return false;
            if (other.Nodes.SequenceEqual(Nodes)) return true;
            var firstNode = Nodes.First();
            // Aligns the other list to this one. For A,B,C against B,C,A, node A sits at offset 2,
            // so index i is compared with index (i+2) mod 3.
            var offset = other.Nodes.IndexOf(firstNode);
            if (offset == -1) return false;
            for (var i = 0; i < Nodes.Count; i++)
            {
                if (!Equals(Nodes[i], other.Nodes[(i + offset) % other.Nodes.Count])) return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Uses only the count, so that rotations of the same cycle hash alike.
            return Nodes?.Count ?? 0;
        }
    }
}
