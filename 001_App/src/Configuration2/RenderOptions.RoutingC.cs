// Route settings the Routing builders read (issue 5 job 3; GeometryExtensions.8-.11); plain settings,
// defaults from how the code uses them.
using System.Collections.Generic;
using Diagram.Model;

namespace Configuration2
{
    public partial class RenderOptions
    {
        // The readings of the options (Segments) under the name AllSegmentsValid reads them by.
        // The leader angle of a column tag (BuildSegment): 0 no bend, 90 end where the column meets
        // the anchor line, otherwise the margin back along the normal.
        public virtual double AllowableAngleDeviation { get; set; } = 0;
        // GenerateFallbackSections: place the one candidate where a ray from the anchor meets a ring.
        public virtual bool UseRay { get; set; } = false;
    }

    public partial class Viewport2
    {
        // HasMatchingFace(ElementNode) tests the notes only when this is set.
        public virtual bool EnableFaceMatching { get; set; } = false;
    }
}
