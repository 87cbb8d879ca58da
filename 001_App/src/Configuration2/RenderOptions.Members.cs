using System.Collections.Generic;
using Diagram.Model;

namespace Configuration2
{
    // Route settings the Routing column layout (Route(bounds, …), CreateRouteCandidates) and the
    // route builders read; defaults from how the code uses them.
    public partial class RenderOptions
    {
        // NaN: unset, the caller then takes a quarter of the tallest tag.
        public virtual double TagBuffer { get; set; } = double.NaN;
        // The minimum column height ratio is the first entry's value (90-degree columns only);
        // one reading of 0 by default, so the clearance is ColumnBoundaryClearance alone.
        public virtual List<Reading> ColumnHeightRatios { get; set; } = new List<Reading> { new Reading() };
        public virtual double ColumnBoundaryClearance { get; set; } = 0;

        // ApplyLateralLimit: the lateral spread a column's last two tags may open between them, as
        // the angle atan(Spread / their distance); 0 leaves the columns as laid out.
        public virtual double Spread { get; set; } = 0;

        // The leader angle of a column tag (BuildSegment): 0 no bend, 90 end where the column meets
        // the anchor line, otherwise the margin back along the normal.
        public virtual double AllowableAngleDeviation { get; set; } = 0;
        // GenerateFallbackSections: place the one candidate where a ray from the anchor meets a ring.
        public virtual bool UseRay { get; set; } = false;
    }
}
