/*
 * Declares a record type with five double settings tagged SettingProfile05, three IAnalysisBase
 * references and two enum settings.
 */
using Annotations3;
using App.Contracts3;
using App.Settings2;

namespace Pricing
{
  public partial class FillStyle : EntityBase, IEdgeReference, IEntity, IRecord, Presentation.IDescribed
  {
    /// <summary>
    /// Overrides the base Description with an auto-property, so this type keeps its own backing
    /// storage for it.
    /// </summary>
    public override string Description { get; set; }

    [SettingProfile05]
    public virtual double Brightness { get; set; }

    [SettingProfile05]
    public virtual double Contrast { get; set; }

    [SettingProfile05]
    public virtual double Saturation { get; set; }

    [SettingProfile05]
    public virtual double Gamma { get; set; }

    [SettingProfile05]
    public virtual double Exposure { get; set; }

    /// <summary>
    /// Reference settings have no initializer and stay null until assigned.
    /// </summary>
    public virtual IAnalysisBase Primary { get; set; }

    public virtual IAnalysisBase Secondary { get; set; }

    public virtual IAnalysisBase Tertiary { get; set; }

    /// <summary>
    /// Enum defaults come from property initializers, so they are in place as soon as an instance
    /// is constructed.
    /// </summary>
    public virtual EdgeDirection Blend { get; set; } = EdgeDirection.Direction0;

    public virtual EdgeSide Quality { get; set; } = EdgeSide.Side1;
  }
}
