namespace FilterContracts
{
    /// <summary>Marker of a group of filters.</summary>
    public interface IFilterGroup { }

    /// <summary>Marker of a filter rule set.</summary>
    public interface IFilterRule { }

    /// <summary>Marker of a named filter.</summary>
    public interface INamed { }
}
