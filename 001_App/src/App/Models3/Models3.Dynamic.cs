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
}
