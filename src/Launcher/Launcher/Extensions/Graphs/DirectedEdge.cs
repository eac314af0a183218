/*
 * Pairs a start node with an end node and prints them as (start -> end). DirectedCycle yields
 * these for its edges.
 */
namespace Launcher.Extensions.Graphs
{
    public class DirectedEdge<TNode>
    {
        public TNode StartNode { get; set; }
        public TNode EndNode { get; set; }



        public DirectedEdge(TNode startNode, TNode endNode)
        {
            StartNode = startNode;
            EndNode = endNode;
        }

        public override string ToString()
        {
            return $"({StartNode} -> {EndNode})";
        }
    }
}
