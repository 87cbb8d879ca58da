namespace Geometry;

using System;
using System.Linq;

public partial class Polyline
{
    /// <summary>The id of the record the edge belongs to; Guid.Empty when unset.</summary>
    public virtual Guid OwnerId { get; set; } = Guid.Empty;

    /// <summary>The height the polyline stands at: the lowest Z of its corners (0 with no corners).</summary>
    public double Elevation => Corners.Count == 0 ? 0 : Corners.Min(corner => corner.Z);
}
