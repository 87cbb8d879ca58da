namespace xf21e3c166a23d2d0
{
    /// <summary>Marker of a workspace record.</summary>
    public interface IWorkspaceRecord { }
}
