/*
 * Declares a record type with seven double settings tagged SettingProfile05, one IAnalysisBase
 * reference placed among them, and a single enum setting.
 */
using Annotations3;
using App.Contracts3;
using App.Settings2;

namespace Pricing
{
  public partial class TransformSettings : EntityBase, IEdgeReference, IEntity, IRecord, Presentation.IDescribed
  {
    /// <summary>
    /// An auto-property override that keeps its own storage for Description.
    /// </summary>
    public override string Description { get; set; }

    [SettingProfile05]
    public virtual double OffsetX { get; set; }

    [SettingProfile05]
    public virtual double OffsetY { get; set; }

    /// <summary>
    /// Stays null until assigned, since it has no initializer.
    /// </summary>
    public virtual IAnalysisBase Anchor { get; set; }

    [SettingProfile05]
    public virtual double Width { get; set; }

    [SettingProfile05]
    public virtual double Height { get; set; }

    [SettingProfile05]
    public virtual double Opacity { get; set; }

    [SettingProfile05]
    public virtual double Scale { get; set; }

    [SettingProfile05]
    public virtual double Rotation { get; set; }

    /// <summary>
    /// The only enum setting here, starting at Side1 through its initializer.
    /// </summary>
    public virtual EdgeSide Mode { get; set; } = EdgeSide.Side1;
  }
}
