using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;

namespace ElementModel
{
    // The run members that building the review's tag groups reads (TagExtensions2.BuildTagGroups,
    // TagExtensions5.BuildTagSelection).

    public partial class ClashSettings
    {

        public ElementKey GetKey(Element element) => KeyHelpers.ActiveViewAccessor.GetKey(element, this);

    }

    public partial class TagCollections
    {
        private List<ElementId> elementIds = new List<ElementId>();
        private List<TextNote> textNotes = new List<TextNote>();

        /// <summary>The ids of the tagged elements.</summary>
        public List<ElementId> GetElementIds() => elementIds;

        public void SetElementIds(List<ElementId> value) => elementIds = value;

        public void SetRoomTags(List<RoomTag> value) => roomTags = value;

        public void SetSpaceTags(List<SpaceTag> value) => spaceTags = value;

        public List<TextNote> GetTextNotes() => textNotes;

        public void SetTextNotes(List<TextNote> value) => textNotes = value;
    }

    public partial class ElementKey
    {
        /// <summary>The element of the key in the active document, or in the document of its link instance (null when gone).</summary>
        public Element GetElement()
        {
            Document document = Fentetor.App.cFe.Document;
            if (document == null) return null;
            if (GetLinkIdValue() != -1L)
                document = (document.GetElement(new ElementId(GetLinkIdValue())) as RevitLinkInstance)?.GetLinkDocument();
            return document?.GetElement(new ElementId(GetElementIdValue()));
        }
    }
}
