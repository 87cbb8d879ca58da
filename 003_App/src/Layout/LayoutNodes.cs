/*
 * Layout entities that form a tree of units and a flat set of shape bounds. GroupNode holds child
 * units, and both ScaleNode and ProjectionNode implement Unit, so either can be placed in its
 * Children list. ElementCollection holds ShapeBounds entries. Each entry points to a shape and to
 * a TransformPair that pairs a source Bounds with a target Curve3. Lists start empty and other
 * references start null.
 */
using System.Collections.Generic;
using Annotations4;
using App.Core;
using App.Parameters;
using App.Portfolios;
using Contouring.Sampling;
using Conversion;
using Geometry.Model;
using Shapes;

namespace Layout
{
  public class GroupNode : EntityBase, IUnitContainer, IResettable, IValued
  {
    public virtual List<Unit> Children { get; set; } = new List<Unit>();

    [IndexLabelTag]
    public virtual double Weight { get; set; }
  }

  public class ScaleNode : EntityBase, Unit, IResettable, IValued
  {
    public virtual StyleSpec Anchor { get; set; }

    [IndexLabelTag]
    public virtual double Ratio { get; set; }

    public virtual BaseShape Region { get; set; }

    public virtual double Margin { get; set; }

    /// <summary>
    /// Zoom starts at 1, a neutral factor, whereas Margin starts at 0.
    /// </summary>
    public virtual double Zoom { get; set; } = 1d;
  }

  public class ElementCollection : EntityBase, AttributeInfo, IValued, IUnitContainer, IResettable
  {
    public virtual List<ShapeBounds> Nodes { get; set; } = new List<ShapeBounds>();
  }

  public class ShapeBounds : EntityBase
  {
    public virtual BaseShape Bounds { get; set; }

    public virtual TransformPair Kind { get; set; }

    /// <summary>
    /// The edges and the sizes are stored independently, so Left 10 and Right 40 can sit beside
    /// Width 0 with nothing here reconciling them.
    /// </summary>
    [IndexLabelTag]
    public virtual double Left { get; set; }

    [IndexLabelTag]
    public virtual double Right { get; set; }

    [IndexLabelTag]
    public virtual double Top { get; set; }

    [IndexLabelTag]
    public virtual double Bottom { get; set; }

    [IndexLabelTag]
    public virtual double Width { get; set; }

    [IndexLabelTag]
    public virtual double Height { get; set; }

    [IndexLabelTag]
    public virtual double Depth { get; set; }
  }

  public class TransformPair : EntityBase, IPinHolder, IResettable, IValued, IConvertible, Shape, IGeometryItem
  {
    public virtual Bounds Source { get; set; }

    public virtual Curve3 Target { get; set; }
  }

  public class ProjectionNode : EntityBase, Unit, IResettable, IValued
  {
    public virtual StyleKind Mode { get; set; }

    [IndexLabelTag]
    public virtual double Angle { get; set; }

    public virtual BaseShape Area { get; set; }

    [IndexLabelTag]
    public virtual double Radius { get; set; }

    /// <summary>
    /// IsVisible has no initializer and starts false, while Gain starts at 1.
    /// </summary>
    public virtual bool IsVisible { get; set; }

    public virtual double Spacing { get; set; }

    public virtual double Gain { get; set; } = 1d;
  }
}
