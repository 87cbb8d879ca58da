// ICurve and IStrength members stand in these records under other names. None shares a name, so
// each is joined by type in declaration order: the first four doubles are Bias, Gain, Floor and
// Ceiling (ICurve order), the string is Label, the CurveMode is Mode, the next double is Strength.
namespace App.Model.Records
{
    public partial class MeasurementRecord
    {
        double ICurve.Bias { get => Alpha; set => Alpha = value; }
        double ICurve.Gain { get => Beta; set => Beta = value; }
        double ICurve.Floor { get => Gamma; set => Gamma = value; }
        double ICurve.Ceiling { get => Delta; set => Delta = value; }
        string ICurve.Label { get => Title; set => Title = value; }
        CurveMode ICurve.Mode { get => Status; set => Status = value; }
        double App.Graph2.IStrength.Strength { get => Epsilon; set => Epsilon = value; }
    }

    public partial class ExtendedRecord
    {
        double ICurve.Bias { get => Eta; set => Eta = value; }
        double ICurve.Gain { get => Theta; set => Theta = value; }
        double ICurve.Floor { get => Iota; set => Iota = value; }
        double ICurve.Ceiling { get => Kappa; set => Kappa = value; }
        string ICurve.Label { get => Label6; set => Label6 = value; }
        CurveMode ICurve.Mode { get => Phase; set => Phase = value; }
        double App.Graph2.IStrength.Strength { get => Lambda; set => Lambda = value; }
    }
}
