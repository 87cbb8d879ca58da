namespace FilterModel
{
    /// <summary>
    /// Marker of the scopes that say which documents (host, links) a selection looks in: all,
    /// by id, all but some ids, or extra ones.
    /// </summary>
    public interface DisplayOptions : App.Contracts3.IRecord { }
}
