namespace Reporting
{
    /// <summary>An entry of a report.</summary>
    public class ReportEntry : DataEntityBase, IIdentified { }
}
