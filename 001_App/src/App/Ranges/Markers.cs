namespace App.Ranges
{
    /// <summary>
    /// Written from its implementer (Node names it first in its base list; nothing reads a
    /// member of it): a marker of the records that hold a list of members.
    /// </summary>
    public interface Rd<T>
    {
    }

    /// <summary>
    /// Written from its implementers (ExtentNode, CompositeNode, PairedNode): a marker.
    /// </summary>
    public interface IRanged
    {
    }

    /// <summary>
    /// Written from its implementer (BaseNode): a marker.
    /// </summary>
    public interface RE
    {
    }
}
