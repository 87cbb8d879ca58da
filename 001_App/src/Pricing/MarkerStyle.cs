/*
 * Declares a record type with one double setting tagged SettingProfile05, one IAnalysisBase
 * reference and one enum setting.
 */
using Annotations3;
using App.Contracts3;
using App.Settings2;

namespace Pricing
{
  public partial class MarkerStyle : EntityBase, IEdgeReference, IEntity, IRecord, Presentation.IDescribed
  {
    public override string Description { get; set; }

    [SettingProfile05]
    public virtual double Size { get; set; }

    public virtual IAnalysisBase Position { get; set; }

    /// <summary>
    /// Starts at Side1 through its initializer.
    /// </summary>
    public virtual EdgeSide Style { get; set; } = EdgeSide.Side1;
  }
}
