namespace App.Queries
{
    /// <summary>
    /// Marker of the query records that hold or point at column specs (sections, item
    /// collections, column and cell references, header rows, ranges).
    /// </summary>
    public interface IContainer { }
}
