// Members of ConstraintGroup under the names the Routing route candidates read them by (issue 5 job 3;
// Routing/GeometryExtensions.6.cs).
using System.Collections.Generic;

namespace Geometry {
  public partial class ConstraintGroup {
    /// <summary>The group's outer curve (Parent), which the start point search cuts with the table cells.</summary>
    public virtual Curve2 Outline => Parent;

    /// <summary>The inner curves (Children, as GetGroupSegments and GenerateTurnCandidates read them).</summary>
    public virtual List<Curve2> Curves => Children;
  }
}
