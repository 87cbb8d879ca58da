// Members of ElementExtensions.20.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        private sealed class PipeScheduleLookup
        {
            public Autodesk.Revit.DB.ElementId MaterialId;
            public Autodesk.Revit.DB.ElementId ScheduleTypeId;
            public PipeScheduleLookup() {
            }
            /// <summary>
            /// The material and the schedule type must both match.
            /// </summary>
            internal bool MatchesPipeMaterialAndType(Autodesk.Revit.DB.Plumbing.PipeSegment ba) => ((Autodesk.Revit.DB.Segment)ba).MaterialId == this.MaterialId && ba.ScheduleTypeId == this.ScheduleTypeId;
        }
    }
}
