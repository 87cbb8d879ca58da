/*
 * Concrete GraphItem subtype that adds no state or behavior of its own.
 */
#pragma warning disable IDE1006 // Naming Styles
namespace Model {
public class DefaultGraphItem : GraphItem
{
    public DefaultGraphItem() { }
}
}
