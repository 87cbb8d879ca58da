using System.Linq;
using ElementHelpers;
using GeometryModel;

namespace ScheduleModel
{
    public partial class TagElement
    {
        /// <summary>
        /// The placement of the element's tag (read by the review's arrangement
        /// cycling in TagDialogHandler): the record of the first tag linked to it, null without one.
        /// A link that holds only the tag's id (as the review's models and arrangements attach it)
        /// gives the tag's head as it stands in the document.
        /// </summary>
        public ElementModel.TagRecord GetLayout()
        {
            App.Codes.ElementLink link = GetLinks().FirstOrDefault();
            if (link == null || link.Target != null || link.TargetId == null) return link?.Target;
            Autodesk.Revit.DB.Element tag = Fentetor.App.cFe?.Document?.GetElement(link.TargetId);
            if (tag == null) return null;
            ElementModel.TagRecord record = new ElementModel.TagRecord();
            record.SetElementIds(tag.Id);
            record.SetHeadPosition(KeyHelpers.ClashHelpers.HeadOf(tag));
            return record;
        }
    }
}

namespace ElementModel
{
    public partial class TagRecord
    {
        /// <summary>The tag's head as an engine point (the review compares arrangements by it).</summary>
        public Candidate GetPosition() => VectorConverter.ToCandidate(GetHeadPosition());
    }
}
