/*
 * Declares a GraphNode subtype that adds no members of its own.
 */
namespace Model
{
    public class BasicGraphNode : GraphNode
    {
    }
}
