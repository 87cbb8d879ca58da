namespace ElementTagExport
{
    // The constructor GetMemberIds(Element, IExportSettings) calls: the link instance id of the
    // element's document, then the element id value.
    public partial class ElementKey2
    {
        public ElementKey2()
        {
        }

        public ElementKey2(long linkId, long elementIdValue)
        {
            LinkId = linkId;
            ElementIdValue = elementIdValue;
        }
    }
}
