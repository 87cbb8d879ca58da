namespace App.Codes
{
    /// <summary>The link's other names at the tagging run's callers (written from them): the tag's id and its record.</summary>
    public partial class ElementLink
    {
        public Autodesk.Revit.DB.ElementId TagId => TargetId;

        public Autodesk.Revit.DB.ElementId drM => TargetId;

        public ElementModel.TagRecord Record => Target;
    }
}
