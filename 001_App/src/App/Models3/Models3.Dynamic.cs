using System.Collections.Generic;
using System.Linq;

namespace App.Models3
{
    // The collection's points under the name the ring members read them by
    // (Geometry4.DynamicBindingHelpers.GetRingVertices): each entry's point, by index.
    public partial class RecordCollection
    {
        public virtual List<global::Geometry.Vector3D> Points => Entries?.Select(entry => entry.Source).ToList();
    }

    // A member's start point (its primary key's point), as the result diagrams read it.
    public partial class DataRecord
    {
        public virtual global::Geometry.Vector3D StartPoint => PrimaryKey?.Source;
    }

    // The one curve a sensor or a track holds, under the names the group builder reads them by
    // (Geometry4.DynamicBindingHelpers.ToGroup(Profile); each holds no other curve).
    public partial class Sensor
    {
        public virtual global::Geometry.Curve2 HeldCurve => Anchor;
    }

    public partial class Track
    {
        public virtual global::Geometry.Curve2 HeldCurve => Origin20;
    }
}
