namespace Rules
{
    /// <summary>
    /// Marker of the rules an element filter holds (id, name, type and flag sets).
    /// </summary>
    public interface FilterRule2 { }

    /// <summary>
    /// Marker of the rules that select elements by their ids.
    /// </summary>
    public interface CategoryFilter { }

    /// <summary>
    /// Marker of the rules that select elements by id or name.
    /// </summary>
    public interface CategoryCondition { }

    /// <summary>
    /// Marker of the rules that compare sets of values (strings, integer ids).
    /// </summary>
    public interface CategoryRule { }
}
