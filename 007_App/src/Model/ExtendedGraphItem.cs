/*
 * PlainGraphItem subtype; its constructor only chains to the base constructor.
 */
#pragma warning disable IDE1006 // Naming Styles
namespace Model {
public class ExtendedGraphItem : PlainGraphItem
{
    public ExtendedGraphItem() : base() { }
}
}
