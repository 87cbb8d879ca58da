namespace RecordContracts
{
    /// <summary>Marker of a workspace record.</summary>
    public interface IWorkspaceRecord { }
}
