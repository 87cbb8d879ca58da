namespace Rules
{
    /// <summary>
    /// Marker of the rules an element filter holds (id, name, type and flag sets); each is a filter item.
    /// </summary>
    public interface FilterRule2 : App.Graph.FilterItem { }

    /// <summary>
    /// Marker of the rules that select elements by their ids (conditions an element is tested against).
    /// </summary>
    public interface CategoryFilter : FilterRule2, App.Graph.FilterItem { }

    /// <summary>
    /// Marker of the rules that select elements by id or name (conditions an element is tested against).
    /// </summary>
    public interface CategoryCondition : FilterRule2, App.Graph.FilterItem { }

    /// <summary>
    /// Marker of the rules that compare sets of values (strings, integer ids).
    /// </summary>
    public interface CategoryRule { }
}
