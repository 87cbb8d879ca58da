/*
 * Four chart model types that keep series data, axis, layout and legend settings as plain
 * properties with no behaviour of their own. Every list property starts as an empty list, so
 * callers can add to it without a null check. Spec-typed properties start null until they are
 * assigned. Lists typed as object accept elements of any type.
 */
using System.Collections.Generic;
using Analytics.Records;
using App.Core;
using Components;
using Geometry.Model;
using Modes;

namespace DataModels
{
  public class ChartSeries : ModelBase, IIdentifiable, ComponentBase, IValued
  {
    public virtual HeaderSpec Header { get; set; }

    public virtual FooterSpec Footer { get; set; }

    /// <summary>
    /// Defaults to 5, but nothing in this class trims Values, Labels or Tags to that count.
    /// </summary>
    public virtual int MaxItems { get; set; } = 5;

    public virtual List<object> Values { get; set; } = new List<object>();

    public virtual List<string> Labels { get; set; } = new List<string>();

    public virtual List<object> Tags { get; set; } = new List<object>();
  }

  public class AxisSettings : ModelBase, IIdentifiable, ComponentBase, IValued
  {
    public virtual FrameSpec Frame { get; set; }

    public virtual List<object> Ticks { get; set; } = new List<object>();

    public virtual List<string> TickLabels { get; set; } = new List<string>();

    public virtual List<object> Markers { get; set; } = new List<object>();
  }

  public class ChartLayout : ModelBase, IIdentifiable, ComponentBase, IValued
  {
    public virtual PointSpec Origin { get; set; }

    public virtual SizeSpec Extent { get; set; }

    /// <summary>
    /// Starts as Center, while Scale has no initializer and starts at 0.
    /// </summary>
    public virtual AlignmentKind Alignment { get; set; } = AlignmentKind.Center;

    public virtual double Scale { get; set; }

    public virtual Bounds Offset { get; set; }

    public virtual List<object> Items { get; set; } = new List<object>();

    public virtual List<string> Names { get; set; } = new List<string>();

    public virtual List<object> Extras { get; set; } = new List<object>();
  }

  public class LegendSettings : ModelBase, IIdentifiable, ComponentBase, IValued
  {
    public virtual FontSpec Font { get; set; }

    public virtual EndpointMode Border { get; set; }

    public virtual List<object> Entries { get; set; } = new List<object>();

    public virtual List<string> Captions { get; set; } = new List<string>();

    /// <summary>
    /// Overflow is a list separate from Entries, and nothing here moves items between them.
    /// </summary>
    public virtual List<object> Overflow { get; set; } = new List<object>();
  }
}
