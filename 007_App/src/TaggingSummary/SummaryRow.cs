using Autodesk.Revit.DB;
using Catalog;

namespace TaggingSummary
{
    /// <summary>A row of the tagging summary: an element that was not tagged, why, in which view, and
    /// the elements (hosts, ducts, pipes, other records) in the way.</summary>
    public class SummaryRow : DataObject
    {
        public ElementId TagId { get; set; }
        public ElementId ElementId { get; set; }
        public string Reason { get; set; }
        public string ViewName { get; set; }
        public ElementId ViewId { get; set; }
        public string ElementName { get; set; }
        public string Hosts { get; set; }
        public string Ducts { get; set; }
        public string Pipes { get; set; }
        public string Records { get; set; }
    }
}
