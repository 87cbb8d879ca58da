using System;
using System.Collections.Generic;
using System.Linq;
namespace Geometry4
{
  public static partial class DynamicBindingHelpers
    {
    public static List<T> FilterByText<T>(this List<T> items, object filter) where T : App.Contracts2.IMeasureLabeled
    {
      // A null or empty list returns null, not an empty list.
      if (Diagnostics.Cloner.IsNullOrEmpty<T>(items, Resources.StringTable.Text010(), Resources.StringTable.FilterByTextName()))
        return null;
      if (filter != null)
      {
        string str = null;
        if (filter is string)
          str = filter as string;
        else if (filter is App.Profiles2.ICounted)
          str = (filter as App.Profiles2.ICounted).Count.ToString();
        else if (filter is int || filter is double)
          str = filter.ToString();
        // Matching ignores case and surrounding whitespace. A filter of any other type, or one
        // that yields blank text, leaves the list unfiltered.
        if (!string.IsNullOrWhiteSpace(str))
          return items.Where(item => item.Label.ToUpper().Trim().Equals(str.ToUpper().Trim())).ToList();
        Diagnostics.Logger.Info(Resources.StringTable.EmptyFilterTextMessage());
      }
      else
        Diagnostics.Logger.Info(Resources.StringTable.NullFilterMessage());
      return items;
    }

    public static double Integrate(this App.Models3.Profile profile)
    {
      // A profile that is not finite counts as zero.
      return IsFinite(profile) ? ((App.Models3.IFilled)profile.Reading).Integrate() + profile.Sensor.Integrate() : 0;
    }
        public static double Integrate(this App.Models3.IFilled filled)
    {
      if (IsMissingAndReport(filled, Resources.StringTable.Text010(), Resources.StringTable.IntegrateName()))
        return 0;
      if (filled.Outline == null)
      {
        Diagnostics.Logger.Warn(Resources.StringTable.MissingOutlineMessage());
        return 0;
      }
      double value = ToDouble(filled);
      double outlineValue = ConvertToDouble(filled.Outline);
      return value * outlineValue;
    }
    public static double Integrate(this App.Models3.Region region)
    {
      if (Validate(region, Resources.StringTable.IntegrateName(), Resources.StringTable.Text010()))
        return 0;
      // The total is the primary fill plus the sum over all secondary plans. With no secondaries
      // it is the primary alone.
      return ((App.Models3.IFilled)region.Primary).Integrate() + region.Secondaries.Select(plan => plan.Integrate()).Sum();
    }
    }
}
