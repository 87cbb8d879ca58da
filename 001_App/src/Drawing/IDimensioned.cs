using App.Settings2;
using Annotations3;
using App.Contracts3;

namespace Drawing
{
  /// <summary>
  /// Width carries the SettingProfile05 attribute and Depth and Scale do not, so only Width is
  /// picked up by code that reads that attribute.
  /// </summary>
  public interface IDimensioned : IEntity, IRecord
  {
    [SettingProfile05] double Width { get; set; }

    IAnalysisBase Analysis { get; set; }

    double Depth { get; set; }

    double Scale { get; set; }

    /// <summary>The level source the item is offset by (DynamicBindingHelpers.BuildLoadEntries).</summary>
    App.Portfolio.ILevelSource Level { get; }
  }
}
