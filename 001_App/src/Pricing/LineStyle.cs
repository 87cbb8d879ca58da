/*
 * Declares a record type with four double settings tagged SettingProfile05, two IAnalysisBase
 * references and two enum settings.
 */
using Annotations3;
using App.Contracts3;
using App.Settings2;

namespace Pricing
{
  public partial class LineStyle : EntityBase, IEdgeReference, IEntity, IRecord, Presentation.IDescribed
  {
    /// <summary>
    /// An auto-property override, so the value is stored here rather than in the base.
    /// </summary>
    public override string Description { get; set; }

    [SettingProfile05]
    public virtual double Depth { get; set; }

    [SettingProfile05]
    public virtual double Elevation { get; set; }

    [SettingProfile05]
    public virtual double Pitch { get; set; }

    [SettingProfile05]
    public virtual double Yaw { get; set; }

    /// <summary>
    /// Stays null until assigned, like Target below.
    /// </summary>
    public virtual IAnalysisBase Origin3 { get; set; }

    public virtual IAnalysisBase Target { get; set; }

    /// <summary>
    /// Set by initializers at construction, so a new instance starts at Direction0 and Side1.
    /// </summary>
    public virtual EdgeDirection Projection { get; set; } = EdgeDirection.Direction0;

    public virtual EdgeSide Mode { get; set; } = EdgeSide.Side1;
  }
}
