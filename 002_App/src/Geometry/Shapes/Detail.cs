using System.Collections.Generic;
using Fentetor.Lib2023.Extensions.Maintenance;

namespace Geometry.Shapes
{
    /// <summary>Marker of a geometric value.</summary>
    public interface IGeometry { }

    /// <summary>Base of every shape of a profile: segments, arcs, circles, planes and paths.</summary>
    public abstract class Detail : IGeometry, IIdentified { }

    /// <summary>
    /// A path made of shapes in walking order.
    /// </summary>
    public class CompositePath : Detail, IBounded, IDescribable
    {
        public virtual List<Detail> Items { get; set; } = new List<Detail>();
    }

    /// <summary>
    /// An open polyline through its points, as the sampled turns give it; a summary of a part
    /// also carries the kind it is filed under.
    /// </summary>
    public class PairGroup : Detail, IBounded, IDescribable
    {
        public virtual List<Point2D> Points { get; set; } = new List<Point2D>();
        public virtual MaintenanceScheduleElementKind Kind { get; set; }
    }

    /// <summary>A shape given by its points.</summary>
    public class PairShape : Detail, IBounded, IDescribable
    {
        public virtual List<Point2D> Points { get; set; } = new List<Point2D>();
    }

    /// <summary>A free-form curve of a tagged view.</summary>
    public class Spline : Detail { }

    /// <summary>
    /// A plane given by a point on it and its normal; reflecting in it is the transform the
    /// profiles apply. Mirror is the plane X = 0.
    /// </summary>
    public class Transform : IGeometry
    {
        public static Transform Mirror => new Transform { Origin = new Point2D(), Normal = Vector3.UnitX };

        public virtual Point2D Origin { get; set; } = new Point2D();
        public virtual Vector3 Normal { get; set; } = Vector3.UnitZ;
    }
}
