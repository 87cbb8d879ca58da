/*
 * GraphItem subtype with only an empty constructor and no members of its own.
 */
#pragma warning disable IDE1006 // Naming Styles
namespace Model {
public class PlainGraphItem : GraphItem
{
    public PlainGraphItem() { }
}
}
