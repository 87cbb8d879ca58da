namespace xb6ac13f9b7a28cc1
{
    /// <summary>Marker of a workspace record.</summary>
    public interface IWorkspaceRecord { }
}
