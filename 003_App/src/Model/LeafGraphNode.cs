/*
 * Declares a BasicGraphNode subtype that adds no members of its own.
 */
namespace Model
{
    public class LeafGraphNode : BasicGraphNode
    {
    }
}
