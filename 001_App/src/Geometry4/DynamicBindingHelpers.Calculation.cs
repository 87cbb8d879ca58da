using System;
using System.Collections.Generic;

namespace Geometry4
{
  // The shear factor that SectionCalculator.ComputeSectionProperties reads.
  public static partial class DynamicBindingHelpers
  {
    public static double ComputeSlope(this List<Geometry.CurveSettings> settings, double numerator, double position)
    {
      double moment = 0;
      double scale = 0;
      double sum = 0;
      foreach (var setting in settings)
      {
        // The moment is a running total across all settings and is not reset for each setting.
        // Settings whose Scale is not positive add to the moment but not to the sum.
        moment += setting.Scale * setting.Tolerance * (position - setting.Offset);
        scale = setting.Scale;
        if (scale > 0.0)
        {
          sum += (Math.Pow(moment, 2) / scale * setting.Tolerance);
        }
      }

      // With no contributing settings the sum stays 0, so the double division gives infinity, or
      // NaN when the numerator is also 0.
      return Math.Pow(numerator, 2) / sum;
    }
  }
}
