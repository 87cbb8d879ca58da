namespace App.Graph
{
    /// <summary>
    /// Marker of the filter and graph records (options, item lists, placeholders, rules) that conditions and formulas are built from.
    /// </summary>
    public interface FilterItem { }

    /// <summary>
    /// Marker of the parent records that graph nodes point at.
    /// </summary>
    public interface DataItem { }
}
