namespace WorkspaceMarkers
{
    /// <summary>Marker of a workspace record.</summary>
    public interface IWorkspaceRecord { }
}
