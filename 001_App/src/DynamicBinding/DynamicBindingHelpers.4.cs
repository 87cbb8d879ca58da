using System;
using System.Collections.Generic;
using System.Linq;

namespace Geometry4
{
  public static partial class DynamicBindingHelpers
  {
    #region Rebar Functions

    public static int CountItems(this Drawing.ElementNode node)
    {
      if (Validate((Drawing.IDimensioned)node, Resources.StringTable.Text010(), "CountItems"))
        return 0;
      // The dynamic cast picks the GetCount overload that matches the runtime type of Style. Types
      // without a matching overload fall through to the IPositionSource version.
      return GetCount((dynamic)node.Style);
    }
    private static int GetCount(App.Portfolio.Ledger2 ledger) => ledger.Entries.Count;
    private static int GetCount(App.Portfolio.Position2 position) => position.Quantity;
    private static int GetCount(App.Portfolio.Order order) => order.Quantity;
    private static int GetCount(App.Portfolio.Toggle toggle) => toggle.Count;
    /// <summary>
    /// This is the fallback for unsupported style types. It logs the type name and counts zero
    /// bars.
    /// </summary>
    private static int GetCount(App.Portfolio.IPositionSource source)
    {
      Diagnostics.Logger.Warn(Resources.StringTable.UnsupportedCountTypeMessage() + source.GetType().Name);
      return 0;
    }
    #endregion
    #region Utility
    #endregion

    #region Calculation

    public static double ComputeEffectiveLength(this Annotations3.IAnalysisBounded bounded)
    {
      if (Validate((Annotations3.IAnalysisBase)bounded, Resources.StringTable.Text010(), Resources.StringTable.EffectiveLengthName()))
        return 0;
      // For example, LowerBound 200 and MidBound 0.25 give 200 / 2.5 = 80.
      return (bounded.LowerBound / (2 * (1 + bounded.MidBound)));
    }



    public static double Integrate(this App.Models3.DataRecord record)
    {
      if (Validate(record, Resources.StringTable.Text010(), Resources.StringTable.IntegrateName()))
        return 0;
      if (record.Schedule == null)
      {
        Diagnostics.Logger.Warn(Resources.StringTable.MissingScheduleMessage());
        return 0;
      }
      return record.Schedule.ComputeScaledValue(Geometry.Sections.ShapeExtensions.GetLength(record));
    }
    public static double Integrate(this App.Models3.Plan plan)
    {
      if (Validate(plan, Resources.StringTable.IntegrateName(), Resources.StringTable.Text010()) || Validate(plan.Config, Resources.StringTable.Text010(), Resources.StringTable.IntegrateName()))
        return 0;
      return plan.Config.ComputeScaledValue(Geometry.Sections.ShapeExtensions.GetLength(plan));
    }

    public static double Integrate(this App.Models3.Sensor sensor)
    {
      // The trapezoid rule is applied only when Radius equals Angle or the contour is a convex
      // quadrilateral. The loop area is multiplied by the mean of the two values.
      if ((Math.Abs(sensor.Radius - sensor.Angle) < 0.000001) || App.Geometry.GeometryExtensions3.IsConvexQuadrilateral(Geometry.Sections.ShapeExtensions.ToContourOfRegion((Records4.IPersistable)sensor)))
        return Validate(sensor, Resources.StringTable.IntegrateName(), Resources.StringTable.Text010()) ? 0 : App.Geometry.GeometryExtensions3.LoopArea(sensor.Anchor, 0.000001) * (sensor.Angle + sensor.Radius) / 2;
      Diagnostics.Logger.Warn(Resources.StringTable.UnsupportedShapeMessage());
      return 0;
    }


    /// <summary>
    /// Dynamic dispatch sends records to the IAnalysisRecord overload and sends other metrics to
    /// the plain Metric0 × length overload.
    /// </summary>
    private static double ComputeScaledValue(this App.Quoting.IAnalysisMetrics metrics, double length) => Integrate((dynamic)metrics, length);
    private static double Integrate(App.Quoting.IAnalysisMetrics metrics, double length) => metrics.Metric0 * length;
    /// <summary>
    /// A record whose result is an IndexedLookupSet uses its section area times the length. Other
    /// records fall back to Metric0 × length.
    /// </summary>
    private static double Integrate(App.Quoting.IAnalysisRecord record, double length) { if (record.Result is App.Curves.IndexedLookupSet) { return Geometry.Sections.ShapeExtensions.ComputeSectionArea((App.Curves.INodeInfo)(App.Curves.IndexedLookupSet)record.Result) * length; } else { return record.Metric0 * length; } }

    private static List<Drawing.ElementNode> GetPgItems(this App.Quoting.ParameterSet parameters)
    {
      if (parameters == null || parameters.Source == null || Diagnostics.Cloner.IsNullOrEmpty<Drawing.IDimensioned>(parameters.Source.Children, Resources.StringTable.Text010(), Resources.StringTable.GetPgItemsName()))
        return new List<Drawing.ElementNode>();
      return parameters.Source.Children.Where((Drawing.IDimensioned member) => member is Drawing.ElementNode).Cast<Drawing.ElementNode>().ToList();
    }

    private static List<Drawing.Placement> GetPiItems(this App.Quoting.ParameterSet parameters)
    {
      if (parameters == null || parameters.Source == null || Diagnostics.Cloner.IsNullOrEmpty<Drawing.IDimensioned>(parameters.Source.Children, Resources.StringTable.Text010(), Resources.StringTable.GetPiItemsName()))
        return new List<Drawing.Placement>();
      return parameters.Source.Children.Where((Drawing.IDimensioned member) => member is Drawing.Placement).Cast<Drawing.Placement>().ToList();
    }

    public static List<double> GetDistinctCoordinates(this App.Quoting.ParameterSet parameters, double tolerance = 0.000001)
    {
      if (parameters == null || parameters.Source == null || Diagnostics.Cloner.IsNullOrEmpty<Drawing.IDimensioned>(parameters.Source.Children, Resources.StringTable.Text010(), Resources.StringTable.DistinctCoordinatesName()))
        return new List<double>();
      // Values are snapped to integer multiples of the tolerance, so depths and scales closer than
      // half a tolerance collapse into one entry. For example, 0.3000004 with tolerance 1e-6
      // becomes key 300000, which maps back to 0.3.
      HashSet<int> keys = new HashSet<int>();
      foreach (var member in parameters.Source.Children)
      {
        keys.Add((int)Math.Round(member.Depth / tolerance));
        keys.Add((int)Math.Round(member.Scale / tolerance));
      }
      var coordinates = keys.Select((int key) => key * tolerance).ToList();
      // The coordinates are returned in ascending order, with no duplicates.
      coordinates.Sort();
      return coordinates;
    }
    #endregion
  }
}
