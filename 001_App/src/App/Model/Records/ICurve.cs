/*
 * A strength-bearing curve entity that adds bias, gain, floor and ceiling numbers, a settable
 * label and a CurveMode, and is also an Element2 and an Attribute2.
 */
using App.Contracts3;
using App.Graph2;

namespace App.Model.Records
{
  public interface ICurve : IEntity, IRecord, Element2, Attribute2, IStrength
  {
    double Bias { get; set; }

    double Gain { get; set; }

    double Floor { get; set; }

    string Label { get; set; }

    CurveMode Mode { get; set; }

    double Ceiling { get; set; }
  }
}
