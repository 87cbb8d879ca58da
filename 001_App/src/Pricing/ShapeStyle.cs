/*
 * Declares a record type with five double settings tagged SettingProfile05, two IAnalysisBase
 * references and two enum settings.
 */
using Annotations3;
using App.Contracts3;
using App.Settings2;

namespace Pricing
{
  public partial class ShapeStyle : EntityBase, IEdgeReference, IEntity, IRecord, Presentation.IDescribed
  {
    /// <summary>
    /// An auto-property override, so this type stores its own Description.
    /// </summary>
    public override string Description { get; set; }

    [SettingProfile05]
    public virtual double Left { get; set; }

    [SettingProfile05]
    public virtual double Top { get; set; }

    [SettingProfile05]
    public virtual double Right { get; set; }

    [SettingProfile05]
    public virtual double Bottom { get; set; }

    [SettingProfile05]
    public virtual double Thickness { get; set; }

    /// <summary>
    /// Stays null until assigned, as does End.
    /// </summary>
    public virtual IAnalysisBase Start { get; set; }

    public virtual IAnalysisBase End { get; set; }

    /// <summary>
    /// Initializers give Direction0 and Side1 on construction.
    /// </summary>
    public virtual EdgeDirection Corner { get; set; } = EdgeDirection.Direction0;

    public virtual EdgeSide Kind { get; set; } = EdgeSide.Side1;
  }
}
