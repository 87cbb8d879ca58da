namespace Fentetor.Lib2023.Extensions.Maintenance
{
    /// <summary>The kind a summary of an assembly's or a group's parts is filed under.</summary>
    public enum MaintenanceScheduleElementKind
    {
        Maximumwater,
        FdixtureDischarge
    }
}
