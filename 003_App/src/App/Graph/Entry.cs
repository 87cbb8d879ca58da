/*
 * Entry carries a 2D source point, an integer Id4 that starts at -1, and a list of sample batches,
 * all replaceable through virtual properties.
 */
using System.Collections.Generic;
using App.Core;
using App.Sampling;
using App.Shapes;
using Contouring.Sampling;
using Geometry.Model;

namespace App.Graph
{
  public class Entry : EntityBase, Curve2, IGeometryItem, IValued, IIndexed, IResettable, App.Conversion.IConvertible
  {
    private Point2 _source;
    private int _id4 = -1;
    private List<SampleBatch> _links = new List<SampleBatch>();

    public virtual Point2 Source { get => _source; set => _source = value; }

    public virtual int Id4 { get => _id4; set => _id4 = value; }

    public virtual List<SampleBatch> Links { get => _links; set => _links = value; }

    /// <summary>
    /// The cast sets only Source, leaving Id4 at -1 and Links as a new empty list.
    /// </summary>
    public static explicit operator Entry(Point2 source) => new Entry { Source = source };

    public Entry()
    {
    }
  }
}
