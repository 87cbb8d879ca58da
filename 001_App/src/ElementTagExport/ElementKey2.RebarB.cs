namespace ElementTagExport
{
    // The constructor AddDependentElements calls: the key of an element under the export
    // settings' links, as ToIdPair gives it (element id value, link instance id).
    public partial class ElementKey2
    {
        public ElementKey2(Autodesk.Revit.DB.Element element, IExportSettings settings)
        {
            var key = App.RebarGeometry.ElementExtensions.ToIdPair(element, settings);
            ElementIdValue = key.ElementIdValue;
            LinkId = key.LinkId;
        }
    }
}
