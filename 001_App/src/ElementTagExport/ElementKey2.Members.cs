namespace ElementTagExport
{
    public partial class ElementKey2
    {
        public ElementKey2()
        {
        }

        // The constructor GetMemberIds(Element, IExportSettings) calls: the link instance id of the
        // element's document, then the element id value.
        public ElementKey2(long linkId, long elementIdValue)
        {
            LinkId = linkId;
            ElementIdValue = elementIdValue;
        }

        // The constructor AddDependentElements calls: the key of an element under the export
        // settings' links, as ToIdPair gives it (element id value, link instance id).
        public ElementKey2(Autodesk.Revit.DB.Element element, IExportSettings settings)
        {
            var key = App.RebarGeometry.ElementExtensions.ToIdPair(element, settings);
            ElementIdValue = key.ElementIdValue;
            LinkId = key.LinkId;
        }
    }
}
