/*
 * Pairs a reflected method with a list of item groups, which starts out empty.
 */
using System.Collections.Generic;
using App.Records2;
using App.Contracts3;

namespace App.Tracing {
    public class FrameInfo : EntityBase {
        public virtual System.Reflection.MethodBase Method { get; set; } = null;

        public virtual List<ItemGroups> Frames { get; set; } = new();
    }
}
