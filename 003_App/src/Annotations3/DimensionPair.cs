/*
 * An entity holding two IndexLabelTag-tagged Vector ranges, each starting as a new Vector rather
 * than null.
 */
using Annotations4;
using App.Core;
using Geometry.Model;
using Records;

namespace Annotations3
{
  public class DimensionPair : EntityBase, IRecord, IValued
  {
    [IndexLabelTag]
    public virtual Vector PrimaryRange { get; set; } = new Vector();

    [IndexLabelTag]
    public virtual Vector SecondaryRange { get; set; } = new Vector();
  }
}
