namespace x9aff18613bf54c89
{
    /// <summary>Marker of a workspace record.</summary>
    public interface IWorkspaceRecord { }
}
