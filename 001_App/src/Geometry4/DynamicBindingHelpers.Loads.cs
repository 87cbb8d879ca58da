/*
 * Turns a data record's parameter set into load entries and computes integrated quantities from
 * records, regions, sensors and profiles. BuildLoadEntries calls TryGetSegments to gather element
 * nodes, placements, split basis curves and two offsets. It then sends each item through
 * BuildOffsetFeatures, which routes element nodes to BuildElementNodeOffsets and placements to
 * BuildPlacementSpacing. Each resulting curve is wrapped by ShapeFactory. The Integrate overloads
 * multiply a metric, outline value or area by a length or a second value, and they use dynamic
 * dispatch where the concrete type decides the formula.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Geometry4
{
  public static partial class DynamicBindingHelpers
  {
    #region Rebar Functions

    /// <summary>
    /// Builds one segment at the X and Y of every point from GetPolygonFeatures, running from
    /// OffsetX*scale to ScaleX*scale in Z, and then applies the transform to it. For example,
    /// OffsetX 0.1, ScaleX 0.9 and scale 5 give Z 0.5 to 4.5. It returns null if Validate reports a
    /// problem, if any primary curve fails IsValidDynamic, or if the transform is reported null.
    /// </summary>
    public static List<Geometry.LineSegment> BuildElementNodeOffsets(this Drawing.ElementNode node, double offset, List<Geometry.Curve2> primaryCurves, List<Geometry.Curve2> secondaryCurves, double scale, Geometry.Matrix4x4 transform)
    {
      if (Validate((Drawing.IDimensioned)node, Resources.StringTable.Text010(), Resources.StringTable.BuildOffsetsName()) || primaryCurves.Any((Geometry.Curve2 curve) => !App.Geometry.GeometryExtensions3.IsValidDynamic(curve)) || App.Geometry.GeometryExtensions3.ReportIfNull(transform, Resources.StringTable.Text010(), Resources.StringTable.BuildOffsetsName()))
        return null;

      // This test is strict, so a scale of exactly 1E-09 passes here, while the two sibling
      // builders reject it.
      if (scale < 1E-09)
      {
        Diagnostics.Logger.Warn(Resources.StringTable.InvalidScaleMessage());
        return null;
      }

      // Only X and Y of these points are kept, because each Z is replaced by the node's scaled
      // start and end values.
      List<Geometry.Vector3D> points = GetPolygonFeatures(node, offset, primaryCurves, secondaryCurves);
      double startZ = node.OffsetX * scale;
      double endZ = node.ScaleX * scale;
      List<Geometry.LineSegment> segments = new List<Geometry.LineSegment>();
      foreach (var point in points)
      {
        var start = new Geometry.Vector3D() { X = point.X, Y = point.Y, Z = startZ };
        var end = new Geometry.Vector3D() { X = point.X, Y = point.Y, Z = endZ };
        var segment = new Geometry.LineSegment() { First = start, Second = end };
        segments.Add(App.Geometry.GeometryExtensions2.TransformBy(segment, transform));
      }
      return segments;
    }

    /// <summary>
    /// Places count+1 copies of each base curve along the transformed Z axis: one first copy and
    /// then count copies, each stepped by the spacing.
    /// </summary>
    public static List<Geometry.Curve2> BuildPlacementSpacing(this Drawing.Placement placement, double offset, List<Geometry.Curve2> primaryCurves, List<Geometry.Curve2> secondaryCurves, double scale, Geometry.Matrix4x4 transform)
    {
      if (Validate((Drawing.IDimensioned)placement, Resources.StringTable.Text010(), Resources.StringTable.BuildOffsetsName()) || primaryCurves.Any((Geometry.Curve2 curve) => !App.Geometry.GeometryExtensions3.IsValidDynamic(curve)) || App.Geometry.GeometryExtensions3.ReportIfNull(transform, Resources.StringTable.Text010(), Resources.StringTable.BuildOffsetsName()))
        return null;

      if (scale <= 1E-09)
      {
        Diagnostics.Logger.Warn(Resources.StringTable.InvalidScaleMessage());
        return null;
      }

      List<Geometry.Curve2> result = new List<Geometry.Curve2>();
      List<Geometry.Curve2> baseCurves = GetLineFeatures(placement, offset, primaryCurves, secondaryCurves);
      // Every translation below moves along this transformed unit Z, so both the first offset and
      // the spacing follow the transform's axis.
      Geometry.Vector3 direction = App.Geometry.GeometryExtensions2.TransformBy(Geometry.Vector3.UnitZ, transform);

      // The run length is the scaled span minus the offset at both ends and the placement's X. For
      // example, Scale9 0.9, Rotation 0.1 and scale 10 give 8; with offset 0.5 and X 0.2 this
      // becomes 8 - 1.2 = 6.8.
      double availableLength = (placement.Scale9 - placement.Rotation) * scale - (2 * offset + placement.X);

      double spacing = placement.Y;
      int count;
      // When Visible is set, the count is rounded up and the spacing is stretched to fill the
      // length: 6.8 with Y 2 gives count 4 and spacing 1.7. Otherwise the count is rounded down
      // and the spacing stays Y: count 3, spacing 2.
      if (placement.Visible)
      {
        double rawCount = Math.Ceiling(availableLength / placement.Y);
        count = (int)rawCount;
        spacing = availableLength / (double)count;
      }
      else
      {
        count = (int)Math.Floor(availableLength / placement.Y);
      }

      if (baseCurves.Count != 0)
      {
        for (int i = 0; i < baseCurves.Count; i++)
        {
          // The first copy sits at Rotation*scale + offset + X/2; the example above gives 1 + 0.5
          // + 0.1 = 1.6. Each later copy is translated from result.Last(), so the steps add up one
          // after another.
          var first = App.Geometry.GeometryExtensions2.TranslatePrimitive(App.Geometry.GeometryExtensions2.TransformItem(baseCurves[i], transform), direction * (placement.Rotation * scale + offset + placement.X / 2));
          result.Add(first);

          for (int j = 0; j < count; j++)
            result.Add(App.Geometry.GeometryExtensions2.TranslatePrimitive(result.Last(), direction * spacing));
        }
      }
      return result;
    }

    /// <summary>
    /// Element nodes become segments cast to Curve2, and every other item is cast to Placement.
    /// That explicit cast throws for any IDimensioned of another type.
    /// </summary>
    public static List<Geometry.Curve2> BuildOffsetFeatures(this Drawing.IDimensioned item, double offset, List<Geometry.Curve2> primaryCurves, List<Geometry.Curve2> secondaryCurves, double scale, Geometry.Matrix4x4 transform)
    {
      if (Validate(item, Resources.StringTable.Text010(), "BuildOffsetFeatures") || primaryCurves.Any((Geometry.Curve2 curve) => !App.Geometry.GeometryExtensions3.IsValidDynamic(curve)) || App.Geometry.GeometryExtensions3.ReportIfNull(transform, Resources.StringTable.Text010(), "BuildOffsetFeatures"))
        return null;
      if (scale <= 1E-09)
      {
        Diagnostics.Logger.Warn(Resources.StringTable.InvalidScaleMessage());
        return null;
      }
      if (item is Drawing.ElementNode elementNode)
        return elementNode.BuildElementNodeOffsets(offset, primaryCurves, secondaryCurves, scale, transform).Cast<Geometry.Curve2>().ToList();
      return new List<Geometry.Curve2>(((Drawing.Placement)item).BuildPlacementSpacing(offset, primaryCurves, secondaryCurves, scale, transform));
    }

    /// <summary>
    /// All four lists are always assigned and never null, even when the method returns false. The
    /// offsets are 0 only when parameters or Source is missing.
    /// </summary>
    private static bool TryGetSegments(this App.Quoting.ParameterSet parameters, out List<Geometry.Curve2> primaryCurves, out List<Geometry.Curve2> secondaryCurves, out List<Drawing.ElementNode> elementNodes, out List<Drawing.Placement> placements, out double primaryOffset, out double secondaryOffset)
    {
      primaryCurves = new List<Geometry.Curve2>();
      secondaryCurves = new List<Geometry.Curve2>();
      elementNodes = new List<Drawing.ElementNode>();
      placements = new List<Drawing.Placement>();
      if (parameters == null || parameters.Source == null)
      {
        primaryOffset = 0;
        secondaryOffset = 0;
        return false;
      }
      primaryOffset = parameters.Source.Weight;
      secondaryOffset = parameters.Source.Weight;
      elementNodes = parameters.GetElementNodes();
      placements = parameters.GetPlacements();
      // When any placement has an anchor, both offsets become the larger of Source.Weight and the
      // largest Amount among anchors that are Charge. For example, Weight 0.04 and charges 0.03
      // and 0.05 give 0.05.
      if (placements.Any(placement => placement.Anchor != null))
      {
        // DefaultIfEmpty keeps Max from throwing when no anchor is a Charge.
        double clearance = Math.Max(parameters.Source.Weight, placements.Select(placement => placement.Anchor).OfType<App.Portfolio.Charge>().Select(charge => charge.Amount).DefaultIfEmpty(parameters.Source.Weight).Max());
        primaryOffset = clearance;
        secondaryOffset = clearance;
      }
      // Without any element nodes or placements, or without any primary curve, there is nothing to
      // build, and the caller skips generation.
      if (elementNodes.Count == 0 && placements.Count == 0)
        return false;
      SplitFirstAndRest(parameters, out primaryCurves, out secondaryCurves);
      if (primaryCurves.Count == 0)
        return false;
      // The widest placement X is added in full to the primary offset and in half to the secondary
      // offset. Continuing the example, a maximum X of 0.02 gives 0.07 and 0.06.
      if (placements.Count > 0)
      {
        double maxWidth = placements.Max(placement => placement.X);
        primaryOffset = primaryOffset + maxWidth;
        secondaryOffset = secondaryOffset + maxWidth / 2;
      }
      return true;
    }

    /// <summary>
    /// Merges close basis links and groups them, both with a tolerance of 1e-6. The first curve of
    /// each group goes to firstCurves and the rest go to remainingCurves, so firstCurves holds one
    /// curve per group.
    /// </summary>
    private static void SplitFirstAndRest(App.Quoting.ParameterSet parameters, out List<Geometry.Curve2> firstCurves, out List<Geometry.Curve2> remainingCurves)
    {
      firstCurves = new List<Geometry.Curve2>();
      remainingCurves = new List<Geometry.Curve2>();
      if (parameters == null || parameters.Basis == null || Diagnostics.Cloner.IsNullOrEmpty<Geometry.Curve2>(parameters.Basis.Links, Resources.StringTable.Text010(), Resources.StringTable.SplitFirstAndRestName()))
        return;
      List<List<Geometry.Curve2>> chains = App.Geometry.GeometryExtensions.GroupWithHoles(App.Geometry.GeometryExtensions.MergeCloseChains(parameters.Basis.Links.ToList(), 0.000001).Cast<Geometry.Curve2>().ToList(), 0.000001);
      foreach (var chain in chains)
      {
        firstCurves.Add(chain.First());
        remainingCurves.AddRange(chain.Skip(1));
      }
    }
    /// <summary>
    /// Casting Style to dynamic selects the GetCount overload at run time from Style's actual type.
    /// A type matching none of the five overloads throws a runtime binder exception.
    /// </summary>
    public static int CountItems(this Drawing.ElementNode node)
    {
      if (Validate((Drawing.IDimensioned)node, Resources.StringTable.Text010(), "CountItems"))
        return 0;
      return GetCount((dynamic)node.Style);
    }
    private static int GetCount(App.Portfolio.Ledger2 ledger) => ledger.Entries.Count;
    private static int GetCount(App.Portfolio.Position2 position) => position.Quantity;
    private static int GetCount(App.Portfolio.Order order) => order.Quantity;
    private static int GetCount(App.Portfolio.Toggle toggle) => toggle.Count;
    /// <summary>
    /// This is the fallback for IPositionSource types without a specific overload. It logs the type
    /// name and counts zero.
    /// </summary>
    private static int GetCount(App.Portfolio.IPositionSource source)
    {
      Diagnostics.Logger.Warn(Resources.StringTable.UnsupportedCountTypeMessage() + source.GetType().Name);
      return 0;
    }

    /// <summary>
    /// Returns null only when Validate fails. If Schedule is not a ParameterSet, the extension call
    /// still runs on null, TryGetSegments returns false, and the result is an empty list.
    /// </summary>
    public static List<Forces.IShaped> BuildLoadEntries(this App.Models3.DataRecord record)
    {
      if (Validate(record, Resources.StringTable.Text010(), Resources.StringTable.BuildLoadEntriesName()))
        return null;
      List<Forces.IShaped> entries = new List<Forces.IShaped>();
      App.Quoting.ParameterSet parameters = record.Schedule as App.Quoting.ParameterSet;
      if (parameters.TryGetSegments(out List<Geometry.Curve2> primaryCurves, out List<Geometry.Curve2> secondaryCurves, out List<Drawing.ElementNode> elementNodes, out List<Drawing.Placement> placements, out double primaryOffset, out double secondaryOffset))
      {
        Geometry.Matrix4x4 transform = GetTransform(record);
        // The record's length is passed as the scale argument. It therefore scales the Z extents,
        // the available run length and the first offset in the builders.
        double length = Geometry.Sections.ShapeExtensions.GetLength(record);
        var items = new List<Drawing.IDimensioned>();
        items.AddRange(elementNodes);
        items.AddRange(placements);
        // Element nodes are added before placements, so their entries always come first in the
        // result.
        foreach (var item in items)
        {
          App.Graph2.Node node;
          // A single graph node is made per item and shared by every curve that the item produces.
          if (item.Level != null)
            node = Valuation.ShapeFactory.CreateNode((App.Graph2.Element2)item.Level);
          else
            node = new App.Graph2.Node();
          if (item is Drawing.ElementNode)
          {
            // Element nodes use the primary offset and become valued positions.
            foreach (var curve in item.BuildOffsetFeatures(primaryOffset, primaryCurves, secondaryCurves, length, transform))
            {
              var valuedPosition = Valuation.ShapeFactory.CreateValuedPosition(curve, item.Width, node);
              entries.Add(valuedPosition);
            }
          }
          else if (item is Drawing.Placement)
          {
            // Placements use the secondary offset and become timed positions.
            foreach (var curve in item.BuildOffsetFeatures(secondaryOffset, primaryCurves, secondaryCurves, length, transform))
            {
              var timedPosition = Valuation.ShapeFactory.CreateTimedPosition(curve, item.Width, node);
              entries.Add(timedPosition);
            }
          }

        }
      }
      return entries;
    }
    #endregion
    #region Utility
    /// <summary>
    /// Returns null for a null or empty list. Matching ignores case and surrounding spaces on both
    /// sides, so a filter of 12 selects an item labelled " 12 ". A null filter, an unsupported
    /// filter type or blank text is logged and returns the same list unfiltered.
    /// </summary>
    public static List<T> FilterByText<T>(this List<T> items, object filter) where T : App.Contracts2.IMeasureLabeled
    {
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
        if (!string.IsNullOrWhiteSpace(str))
          return items.Where(item => item.Label.ToUpper().Trim().Equals(str.ToUpper().Trim())).ToList();
        Diagnostics.Logger.Info(Resources.StringTable.EmptyFilterTextMessage());
      }
      else
        Diagnostics.Logger.Info(Resources.StringTable.NullFilterMessage());
      return items;
    }
    #endregion

    #region Calculation

    /// <summary>
    /// Divides LowerBound by twice (1 + MidBound). For example, 200 and 0.3 give 200 / 2.6 ≈ 76.92.
    /// It returns 0 when validation fails.
    /// </summary>
    public static double ComputeEffectiveLength(this Annotations3.IAnalysisBounded bounded)
    {
      if (Validate((Annotations3.IAnalysisBase)bounded, Resources.StringTable.Text010(), Resources.StringTable.EffectiveLengthName()))
        return 0;
      return (bounded.LowerBound / (2 * (1 + bounded.MidBound)));
    }



    /// <summary>
    /// Scales the schedule's metric by the record's length through ComputeScaledValue. A missing
    /// schedule is logged and yields 0.
    /// </summary>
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
    public static double Integrate(this App.Models3.IFilled filled)
    {
      if (IsMissingAndReport(filled, Resources.StringTable.Text010(), Resources.StringTable.IntegrateName()))
        return 0;
      if (filled.Outline == null)
      {
        Diagnostics.Logger.Warn(Resources.StringTable.MissingOutlineMessage());
        return 0;
      }
      // The result is the product of the item's own value and its outline's value.
      double value = ToDouble(filled);
      double outlineValue = ConvertToDouble(filled.Outline);
      return value * outlineValue;
    }
    public static double Integrate(this App.Models3.Plan plan)
    {
      if (Validate(plan, Resources.StringTable.IntegrateName(), Resources.StringTable.Text010()) || Validate(plan.Config, Resources.StringTable.Text010(), Resources.StringTable.IntegrateName()))
        return 0;
      // A plan uses its Config as the metrics source, scaled by the plan's own length.
      return plan.Config.ComputeScaledValue(Geometry.Sections.ShapeExtensions.GetLength(plan));
    }

    public static double Integrate(this App.Models3.Region region)
    {
      if (Validate(region, Resources.StringTable.IntegrateName(), Resources.StringTable.Text010()))
        return 0;
      // Sums the primary part integrated as IFilled and the integral of every secondary. An empty
      // Secondaries adds 0.
      return ((App.Models3.IFilled)region.Primary).Integrate() + region.Secondaries.Select(plan => plan.Integrate()).Sum();
    }

    public static double Integrate(this App.Models3.Sensor sensor)
    {
      // The shape test runs before Validate. It passes if Radius and Angle agree within 1e-6 or if
      // the contour is a convex quadrilateral. The anchor loop's area is then multiplied by the
      // mean of Angle and Radius: an area of 2 with Angle 3 and Radius 5 gives 8.
      if ((Math.Abs(sensor.Radius - sensor.Angle) < 0.000001) || App.Geometry.GeometryExtensions3.IsConvexQuadrilateral(Geometry.Sections.ShapeExtensions.ToContourOfRegion((Records4.IPersistable)sensor)))
        return Validate(sensor, Resources.StringTable.IntegrateName(), Resources.StringTable.Text010()) ? 0 : App.Geometry.GeometryExtensions3.LoopArea(sensor.Anchor, 0.000001) * (sensor.Angle + sensor.Radius) / 2;
      Diagnostics.Logger.Warn(Resources.StringTable.UnsupportedShapeMessage());
      return 0;
    }

    public static double Integrate(this App.Models3.Profile profile)
    {
      // Gives the reading's integral plus the sensor's integral when IsFinite holds, and 0
      // otherwise.
      return IsFinite(profile) ? ((App.Models3.IFilled)profile.Reading).Integrate() + profile.Sensor.Integrate() : 0;
    }


    /// <summary>
    /// The dynamic argument lets the runtime type choose between the two private Integrate
    /// overloads below.
    /// </summary>
    private static double ComputeScaledValue(this App.Quoting.IAnalysisMetrics metrics, double length) => Integrate((dynamic)metrics, length);
    private static double Integrate(App.Quoting.IAnalysisMetrics metrics, double length) => metrics.Metric0 * length;
    /// <summary>
    /// A record whose Result is an IndexedLookupSet uses the section area times the length. Any
    /// other record uses Metric0 times the length.
    /// </summary>
    private static double Integrate(App.Quoting.IAnalysisRecord record, double length) { if (record.Result is App.Curves.IndexedLookupSet) { return Geometry.Sections.ShapeExtensions.ComputeSectionArea((App.Curves.INodeInfo)(App.Curves.IndexedLookupSet)record.Result) * length; } else { return record.Metric0 * length; } }

    private static List<Drawing.ElementNode> GetElementNodes(this App.Quoting.ParameterSet parameters)
    {
      if (parameters == null || parameters.Source == null || Diagnostics.Cloner.IsNullOrEmpty<Drawing.IDimensioned>(parameters.Source.Children, Resources.StringTable.Text010(), Resources.StringTable.GetPgItemsName()))
        return new List<Drawing.ElementNode>();
      // Keeps only children whose runtime type is ElementNode. A missing source or empty children
      // give an empty list, never null.
      return parameters.Source.Children.Where((Drawing.IDimensioned member) => member is Drawing.ElementNode).Cast<Drawing.ElementNode>().ToList();
    }

    private static List<Drawing.Placement> GetPlacements(this App.Quoting.ParameterSet parameters)
    {
      if (parameters == null || parameters.Source == null || Diagnostics.Cloner.IsNullOrEmpty<Drawing.IDimensioned>(parameters.Source.Children, Resources.StringTable.Text010(), Resources.StringTable.GetPiItemsName()))
        return new List<Drawing.Placement>();
      // Applies the same filtering to Placement children.
      return parameters.Source.Children.Where((Drawing.IDimensioned member) => member is Drawing.Placement).Cast<Drawing.Placement>().ToList();
    }

    /// <summary>
    /// Rounds each child's Depth and Scale to an integer count of tolerance steps, removes
    /// duplicates in a set, and converts the counts back to sorted ascending values. With a
    /// tolerance of 1e-6, both 0.2500004 and 0.2499996 map to 250000, which gives a single 0.25.
    /// </summary>
    public static List<double> GetDistinctCoordinates(this App.Quoting.ParameterSet parameters, double tolerance = 0.000001)
    {
      if (parameters == null || parameters.Source == null || Diagnostics.Cloner.IsNullOrEmpty<Drawing.IDimensioned>(parameters.Source.Children, Resources.StringTable.Text010(), Resources.StringTable.DistinctCoordinatesName()))
        return new List<double>();
      HashSet<int> keys = new HashSet<int>();
      foreach (var member in parameters.Source.Children)
      {
        keys.Add((int)Math.Round(member.Depth / tolerance));
        keys.Add((int)Math.Round(member.Scale / tolerance));
      }
      var coordinates = keys.Select((int key) => key * tolerance).ToList();
      coordinates.Sort();
      return coordinates;
    }
    #endregion
  }
}
