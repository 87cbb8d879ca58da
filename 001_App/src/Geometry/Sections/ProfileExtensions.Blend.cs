using System;
using App.Curves;

namespace Geometry.Sections
{
  /// <summary>
  /// For SectionCalculator.ResolveGroups, as part 003's twin of this blend
  /// (Chains/ChainClustering.Blend, InterpolateDynamic): a section between two sections of one
  /// type, each value eased by a power curve, built again by the factory of that type; the flags
  /// come from the first section.
  /// </summary>
  public static partial class ProfileExtensions
  {
    /// <summary>
    /// The blend picked by the runtime types of both sections (both must be of the same type).
    /// </summary>
    public static INodeInfo BlendDynamic(INodeInfo from, INodeInfo to, double amount, int power, double start = 0d, double end = 1d) =>
      Blend((dynamic)from, (dynamic)to, amount, power, start, end);

    static SingleCalibration Blend(SingleCalibration from, SingleCalibration to, double amount, int power, double start, double end) =>
      SectionFactory.CreateRoundBar(Lerp(from.Primary, to.Primary, amount, power, start, end));

    static TwoValueSet Blend(TwoValueSet from, TwoValueSet to, double amount, int power, double start, double end) =>
      SectionFactory.CreateHalfCircle(Lerp(from.First, to.First, amount, power, start, end), Lerp(from.Second, to.Second, amount, power, start, end));

    static ThreeValueIndexedSet Blend(ThreeValueIndexedSet from, ThreeValueIndexedSet to, double amount, int power, double start, double end) =>
      SectionFactory.CreateRoundedRectangle(Lerp(from.Start, to.Start, amount, power, start, end), Lerp(from.End, to.End, amount, power, start, end),
        Lerp(from.Step, to.Step, amount, power, start, end));

    static PartialCalibration Blend(PartialCalibration from, PartialCalibration to, double amount, int power, double start, double end) =>
      SectionFactory.CreateChannelSection(Lerp(from.Primary, to.Primary, amount, power, start, end), Lerp(from.Secondary, to.Secondary, amount, power, start, end),
        Lerp(from.Tertiary, to.Tertiary, amount, power, start, end), Lerp(from.Quaternary, to.Quaternary, amount, power, start, end),
        Lerp(from.Quinary, to.Quinary, amount, power, start, end));

    static FullCalibration Blend(FullCalibration from, FullCalibration to, double amount, int power, double start, double end) =>
      SectionFactory.CreateRectangleSection(Lerp(from.Primary, to.Primary, amount, power, start, end), Lerp(from.Secondary, to.Secondary, amount, power, start, end),
        Lerp(from.Tertiary, to.Tertiary, amount, power, start, end), Lerp(from.Quaternary, to.Quaternary, amount, power, start, end),
        Lerp(from.Quinary, to.Quinary, amount, power, start, end), Lerp(from.Senary, to.Senary, amount, power, start, end), from.IsEnabled, from.IsLocked);

    static FlaggedCalibration Blend(FlaggedCalibration from, FlaggedCalibration to, double amount, int power, double start, double end) =>
      SectionFactory.CreateBoxSection(Lerp(from.Primary, to.Primary, amount, power, start, end), Lerp(from.Secondary, to.Secondary, amount, power, start, end),
        Lerp(from.Tertiary, to.Tertiary, amount, power, start, end), Lerp(from.Quaternary, to.Quaternary, amount, power, start, end),
        Lerp(from.Quinary, to.Quinary, amount, power, start, end), Lerp(from.Senary, to.Senary, amount, power, start, end), from.IsEnabled);

    static StepBandSet Blend(StepBandSet from, StepBandSet to, double amount, int power, double start, double end) =>
      SectionFactory.CreateBoxTube(Lerp(from.Floor, to.Floor, amount, power, start, end), Lerp(from.Ceiling, to.Ceiling, amount, power, start, end),
        Lerp(from.Start, to.Start, amount, power, start, end), Lerp(from.End, to.End, amount, power, start, end),
        Lerp(from.Step, to.Step, amount, power, start, end), Lerp(from.Tolerance, to.Tolerance, amount, power, start, end));

    static ToleranceBandSet Blend(ToleranceBandSet from, ToleranceBandSet to, double amount, int power, double start, double end) =>
      SectionFactory.CreateCappedSection(Lerp(from.Start, to.Start, amount, power, start, end), Lerp(from.End, to.End, amount, power, start, end),
        Lerp(from.Step, to.Step, amount, power, start, end), Lerp(from.Tolerance, to.Tolerance, amount, power, start, end),
        Lerp(from.Weight, to.Weight, amount, power, start, end), Lerp(from.Ceiling, to.Ceiling, amount, power, start, end), from.IsEnabled);

    static ExtendedCalibration Blend(ExtendedCalibration from, ExtendedCalibration to, double amount, int power, double start, double end) =>
      SectionFactory.CreateIBeamSection(Lerp(from.Primary, to.Primary, amount, power, start, end), Lerp(from.Secondary, to.Secondary, amount, power, start, end),
        Lerp(from.Tertiary, to.Tertiary, amount, power, start, end), Lerp(from.Quaternary, to.Quaternary, amount, power, start, end),
        Lerp(from.Quinary, to.Quinary, amount, power, start, end), Lerp(from.Senary, to.Senary, amount, power, start, end),
        Lerp(from.Septenary, to.Septenary, amount, power, start, end));

    static FlaggedCurve Blend(FlaggedCurve from, FlaggedCurve to, double amount, int power, double start, double end) =>
      SectionFactory.CreatePlaceholderSection(Lerp(from.RateA, to.RateA, amount, power, start, end), Lerp(from.RateB, to.RateB, amount, power, start, end),
        Lerp(from.RateC, to.RateC, amount, power, start, end), Lerp(from.RateD, to.RateD, amount, power, start, end),
        Lerp(from.RateE, to.RateE, amount, power, start, end), Lerp(from.RateF, to.RateF, amount, power, start, end));

    /// <summary>
    /// The value at amount (0 gives from, 1 gives to) along an ease-out power curve taken over the
    /// start..end window of that curve.
    /// </summary>
    static double Lerp(double from, double to, double amount, int power, double start, double end)
    {
      if (Math.Abs(from - to) < double.Epsilon) return from;
      double position = start + (end - start) * amount;
      double current = to + (from - to) * Math.Pow(1 - position, power);
      double lower = to + (from - to) * Math.Pow(1 - start, power);
      double upper = to + (from - to) * Math.Pow(1 - end, power);
      return from + (to - from) * ((current - lower) / (upper - lower));
    }
  }
}
