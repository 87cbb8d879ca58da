using System.Linq;
using ElementHelpers;
using GeometryModel;

namespace ScheduleModel
{
    public partial class TagElement
    {
        /// <summary>
        /// The placement of the element's tag (written from its caller, the review's arrangement
        /// cycling in TagDialogHandler): the record of the first tag linked to it, null without one.
        /// </summary>
        public ElementModel.TagRecord GetLayout() => GetLinks().FirstOrDefault()?.Target;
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
