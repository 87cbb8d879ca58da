// The records' contracts: IWeighted is
// Measurements3.IWeighted (Weight); ITolerance, IPrecision, ITimed, IShiftable, IBoundable and
// IScorable are markers (no caller reads a member through them); global::IScalable (RatedItem) is
// App.Model.Basic.IScalable. IScalable.Magnitude is each record's one value.
namespace App.Model.Basic
{
    public interface IWeighted : Measurements3.IWeighted { }
    public interface ITolerance : App.Contracts3.IRecord { }
    public interface IPrecision : App.Contracts3.IRecord { }
    public interface ITimed : App.Contracts3.IRecord { }
    public interface IShiftable : App.Contracts3.IRecord { }
    public interface IBoundable : App.Contracts3.IRecord { }
    public interface IScorable : App.Contracts3.IRecord { }

    public partial class WeightedItem { double IScalable.Magnitude { get => Weight; set => Weight = value; } }
    public partial class ScaledItem { double IScalable.Magnitude { get => Scale; set => Scale = value; } }
    public partial class RatedItem { double IScalable.Magnitude { get => Rate; set => Rate = value; } }
    public partial class OffsetItem { double IScalable.Magnitude { get => Offset; set => Offset = value; } }
    public partial class BiasedItem { double IScalable.Magnitude { get => Bias; set => Bias = value; } }
    public partial class TimedItem { double IScalable.Magnitude { get => Duration; set => Duration = value; } }
    public partial class ShiftedItem { double IScalable.Magnitude { get => Shift; set => Shift = value; } }
    public partial class CappedItem { double IScalable.Magnitude { get => Cap; set => Cap = value; } }
    public partial class FloorItem { double IScalable.Magnitude { get => Floor; set => Floor = value; } }
    public partial class LimitedItem { double IScalable.Magnitude { get => Limit; set => Limit = value; } }
    public partial class RangedItem { double IScalable.Magnitude { get => Range; set => Range = value; } }
    public partial class ThresholdItem { double IScalable.Magnitude { get => Threshold; set => Threshold = value; } }
    public partial class GainItem { double IScalable.Magnitude { get => Gain; set => Gain = value; } }
    public partial class ScoredItem { double IScalable.Magnitude { get => Score; set => Score = value; } }
    public partial class ToleranceSetting { double IScalable.Magnitude { get => Tolerance; set => Tolerance = value; } }
    public partial class PrecisionSetting { double IScalable.Magnitude { get => Precision; set => Precision = value; } }
    public partial class ThresholdSetting { double IScalable.Magnitude { get => Threshold; set => Threshold = value; } }
    public partial class SensitivitySetting { double IScalable.Magnitude { get => Sensitivity; set => Sensitivity = value; } }
    public partial class LimitSetting { double IScalable.Magnitude { get => Limit; set => Limit = value; } }
}

public interface IScalable : App.Model.Basic.IScalable { }
