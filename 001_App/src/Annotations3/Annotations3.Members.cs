// The analysis records carry IAnalysisBase/Bounded/Core/Weighted's and IStrength's members under
// other names. Each interface member has its own setting attribute (IAnalysisCore: "each link has
// its own attribute"), and ItemRecord, whose links keep their names, carries them with the same
// attributes; so each member stands in the one property of its type with that attribute. Where a
// record has two: the material makers (ModelFactory.CreateAluminum/Concrete/SteelMaterial) set the
// Poisson ratio in the second SettingProfile25 value, which the shear modulus reads as MidBound
// (LowerBound / (2 (1 + MidBound)), LowerBound = the elastic modulus), and the strength in the
// first, so Threshold = the first, MidBound = the second (SummaryRecord, which no maker fills: the
// same layout); CreateShellSection sets Range and Tier of ShapeDetail's two SignedQuad and
// two SettingProfile28 links, so PrimaryLink = Range, QuaternaryLink = Tier. Of two GroupEntry
// values, Strength (IStrength, declared first) = the first and Weight = the second, in declaration
// order as Threshold/MidBound are.
namespace Annotations3
{
    public partial class Annotation
    {
        double App.Graph2.IStrength.Strength { get => StartX; set => StartX = value; }
        double IAnalysisBase.Threshold { get => StartY; set => StartY = value; }
        double IAnalysisBounded.LowerBound { get => Angle; set => Angle = value; }
        double IAnalysisBounded.UpperBound { get => EndY; set => EndY = value; }
        double IAnalysisBounded.MidBound { get => EndX; set => EndX = value; }
    }

    public partial class MetricSet
    {
        double App.Graph2.IStrength.Strength { get => Metric01; set => Metric01 = value; }
        double IAnalysisBase.Threshold { get => Metric03; set => Metric03 = value; }
        Geometry.Vector3 IAnalysisCore.PrimaryLink { get => Flag01; set => Flag01 = value; }
        Geometry.Vector3 IAnalysisCore.SecondaryLink { get => Flag03; set => Flag03 = value; }
        Geometry.Vector3 IAnalysisCore.TertiaryLink { get => Flag04; set => Flag04 = value; }
        Geometry.Vector3 IAnalysisCore.QuaternaryLink { get => Flag02; set => Flag02 = value; }
        double IAnalysisWeighted.Weight { get => Metric02; set => Metric02 = value; }
    }

    public partial class MetricSetAlt
    {
        double App.Graph2.IStrength.Strength { get => AltMetric01; set => AltMetric01 = value; }
        double IAnalysisBase.Threshold { get => AltMetric03; set => AltMetric03 = value; }
        Geometry.Vector3 IAnalysisCore.PrimaryLink { get => AltFlag01; set => AltFlag01 = value; }
        Geometry.Vector3 IAnalysisCore.SecondaryLink { get => AltFlag03; set => AltFlag03 = value; }
        Geometry.Vector3 IAnalysisCore.TertiaryLink { get => AltFlag04; set => AltFlag04 = value; }
        Geometry.Vector3 IAnalysisCore.QuaternaryLink { get => AltFlag02; set => AltFlag02 = value; }
        double IAnalysisWeighted.Weight { get => AltMetric02; set => AltMetric02 = value; }
    }

    public partial class DetailRecord
    {
        double App.Graph2.IStrength.Strength { get => Channel01; set => Channel01 = value; }
        double IAnalysisBase.Threshold { get => Channel03; set => Channel03 = value; }
        Geometry.Vector3 IAnalysisCore.PrimaryLink { get => Source; set => Source = value; }
        Geometry.Vector3 IAnalysisCore.SecondaryLink { get => Origin9; set => Origin9 = value; }
        Geometry.Vector3 IAnalysisCore.TertiaryLink { get => Destination; set => Destination = value; }
        Geometry.Vector3 IAnalysisCore.QuaternaryLink { get => Target; set => Target = value; }
        double IAnalysisWeighted.Weight { get => Channel02; set => Channel02 = value; }
    }

    public partial class ItemRecord
    {
        double App.Graph2.IStrength.Strength { get => Price; set => Price = value; }
        double IAnalysisBase.Threshold { get => Cost; set => Cost = value; }
        Geometry.Vector3 IAnalysisCore.PrimaryLink { get => Primary; set => Primary = value; }
        Geometry.Vector3 IAnalysisCore.SecondaryLink { get => Secondary; set => Secondary = value; }
        Geometry.Vector3 IAnalysisCore.TertiaryLink { get => Tertiary; set => Tertiary = value; }
        Geometry.Vector3 IAnalysisCore.QuaternaryLink { get => Quaternary; set => Quaternary = value; }
    }

    public partial class ScoreRecord
    {
        double App.Graph2.IStrength.Strength { get => Weight; set => Weight = value; }
        double IAnalysisBase.Threshold { get => Height; set => Height = value; }
        double IAnalysisBounded.LowerBound { get => Volume; set => Volume = value; }
        double IAnalysisBounded.UpperBound { get => Width; set => Width = value; }
        double IAnalysisBounded.MidBound { get => Depth; set => Depth = value; }
    }

    public partial class ShapeDetail
    {
        double App.Graph2.IStrength.Strength { get => Pressure; set => Pressure = value; }
        double IAnalysisBase.Threshold { get => Humidity; set => Humidity = value; }
        Geometry.Vector3 IAnalysisCore.PrimaryLink { get => Range; set => Range = value; }
        Geometry.Vector3 IAnalysisCore.SecondaryLink { get => Frame; set => Frame = value; }
        Geometry.Vector3 IAnalysisCore.TertiaryLink { get => Slot; set => Slot = value; }
        Geometry.Vector3 IAnalysisCore.QuaternaryLink { get => Tier; set => Tier = value; }
        double IAnalysisWeighted.Weight { get => Temperature; set => Temperature = value; }
    }

    public partial class ShapeRecord
    {
        double App.Graph2.IStrength.Strength { get => Minimum; set => Minimum = value; }
        double IAnalysisBase.Threshold { get => Average; set => Average = value; }
        Geometry.Vector3 IAnalysisCore.PrimaryLink { get => Start; set => Start = value; }
        Geometry.Vector3 IAnalysisCore.SecondaryLink { get => End; set => End = value; }
        Geometry.Vector3 IAnalysisCore.TertiaryLink { get => Origin8; set => Origin8 = value; }
        Geometry.Vector3 IAnalysisCore.QuaternaryLink { get => Middle; set => Middle = value; }
        double IAnalysisWeighted.Weight { get => Maximum; set => Maximum = value; }
    }

    public partial class ShapeSummary
    {
        double App.Graph2.IStrength.Strength { get => Peak; set => Peak = value; }
        double IAnalysisBase.Threshold { get => Trough; set => Trough = value; }
        double IAnalysisBounded.LowerBound { get => Deviation; set => Deviation = value; }
        double IAnalysisBounded.UpperBound { get => Variance; set => Variance = value; }
        double IAnalysisBounded.MidBound { get => Mean; set => Mean = value; }
    }

    public partial class SummaryRecord
    {
        double App.Graph2.IStrength.Strength { get => Speed; set => Speed = value; }
        double IAnalysisBase.Threshold { get => Pressure; set => Pressure = value; }
        double IAnalysisBounded.LowerBound { get => Rainfall; set => Rainfall = value; }
        double IAnalysisBounded.UpperBound { get => Humidity; set => Humidity = value; }
        double IAnalysisBounded.MidBound { get => Temperature; set => Temperature = value; }
    }
}
