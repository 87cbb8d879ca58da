// Used by part 007's family loader and MeasurementRecord (compiled in 001): a record's coordinate
// frame; a new one is the world frame. It is the geometry kernel's frame.
using Geometry;

namespace xdd93ef9b37ce4bb4
{
    public class ScheduleItem : Mechanics.Frame2
    {
        public ScheduleItem() { }

        public ScheduleItem(Vector3D origin, Vector3 axisX, Vector3 axisY, Vector3 axisZ) : base(origin, axisX, axisY, axisZ) { }
    }
}
