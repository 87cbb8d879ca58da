using System.Linq;
using Annotations2;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Contracts;
using Records2;

namespace x49477a8d420d3da1
{
    /// <summary>The delegates the tag collection passes to its queries.</summary>
    public class DelegateCache
    {
        public static DelegateCache Instance { get; } = new DelegateCache();

        /// <summary>The tag binding of a category's settings: the tag type the category is tagged with.</summary>
        public IdRecord ToIdRecord(ExportFilter filter)
        {
            var record = new IdRecord();
            if (filter.Value.IsEnabled && filter.Value.TagTypeId >= 0) record.Items.Add(new DiagnosticInfo(code: filter.Value.TagTypeId));
            return record;
        }

        public bool IsIncluded(IdRecord record) => record.Items.OfType<DiagnosticInfo>().Any();

        public int GetRecordId(IdRecord record) => record.Items.OfType<DiagnosticInfo>().First().Code;

        public ElementKey ToElementKey(ElementId id) => new ElementKey(id, -1);

        public ElementId GetTagId(IndependentTag tag) => tag.Id;

        public ElementId GetRoomTagId(RoomTag tag) => tag.Id;

        public ElementId GetSpaceTagId(SpaceTag tag) => tag.Id;
    }
}
