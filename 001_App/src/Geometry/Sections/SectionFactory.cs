using System.Collections.Generic;
using System.Linq;
using App.Curves;

namespace Geometry.Sections
{
  /// <summary>
  /// Builds section records from their values.
  /// </summary>
  public static class SectionFactory
  {
    /// <summary>
    /// A section interpolated between the given sections, each at its station (keys in the given
    /// order). The set reports the kind of the sections it interpolates.
    /// </summary>
    public static IndexedLookupSet CreateInterpolatedSection(List<double> stations, List<INodeInfo> sections, List<int> indices)
    {
      var lookup = new Dictionary<double, INodeInfo>();
      for (var i = 0; i < stations.Count && i < sections.Count; i++) lookup[stations[i]] = sections[i];
      return new IndexedLookupSet(lookup, indices, sections.Select(section => section.Kind).FirstOrDefault());
    }

    /// <summary>
    /// A labelled entry for a merged edge: the segment as its target, with the given text.
    /// </summary>
    public static App.Configuration.SettingEntry CreateLabel(Curve2 target, string description) =>
      new App.Configuration.SettingEntry {Target = target, Description = description};

    /// <summary>
    /// A level record at the given elevation (its name is set by the caller).
    /// </summary>
    public static App.Configuration.ValuedSetting CreateDimension(double amount) =>
      new App.Configuration.ValuedSetting {Amount = amount};

    /// <summary>
    /// A bounding-box tree over the shapes (leaf size, fan-out and split limit as the tree builder
    /// takes them), for neighbour searches.
    /// </summary>
    public static Analytics.TreeNode<A> ToSectionGrid<A>(IEnumerable<A> shapes, int leafSize = 16, int fanOut = 16, int splits = 60) where A : Records4.IDescribable =>
      DataBuilders.Builders.BuildTree(shapes, shape => App.Geometry.CurveConversions.ToCurveSet(ShapeExtensions.BoundingBoxDynamic(shape)), leafSize, fanOut, splits);
    /// <summary>
    /// A round tube of the outer diameter and wall thickness (TwoValueSet: First = diameter, Second =
    /// thickness), outlined by its outer circle and, when the wall is thinner than the radius, its
    /// inner circle; a zero thickness is a solid round section (MEP connector sizes call it so).
    /// </summary>
    public static TwoValueSet CreateHalfCircle(double diameter, double thickness)
    {
      var outline = new List<Geometry.Curve2> {new Geometry.Circle {Origin = new Geometry.Vector3D(), Axis = Geometry.Vector3.UnitZ, Angle = diameter / 2}};
      if (thickness > 0 && diameter / 2 - thickness > 0)
        outline.Add(new Geometry.Circle {Origin = new Geometry.Vector3D(), Axis = Geometry.Vector3.UnitZ, Angle = diameter / 2 - thickness});
      return new TwoValueSet(diameter, thickness, outline);
    }

    /// <summary>
    /// A rectangular tube of the height, width and wall thickness with the inner and outer corner
    /// radii, outlined by its outer and inner rectangles centred on the origin (corners rounded by
    /// the radii, each quarter turn in eight chords).
    /// </summary>
    public static PartialCalibration CreateChannelSection(double height, double width, double thickness, double innerRadius, double outerRadius)
    {
      var outline = new List<Geometry.Curve2> {RoundedRectangle(width, height, outerRadius)};
      if (thickness > 0 && width - 2 * thickness > 0 && height - 2 * thickness > 0)
        outline.Add(RoundedRectangle(width - 2 * thickness, height - 2 * thickness, innerRadius));
      return new PartialCalibration(height, width, thickness, innerRadius, outerRadius, outline);
    }

    /// <summary>
    /// A solid rectangle of the height and width centred on the origin (Start = height, End = width,
    /// Step = corner radius), its corners rounded by the radius as in the channel section.
    /// </summary>
    public static ThreeValueIndexedSet CreateRoundedRectangle(double height, double width, double radius) =>
      new ThreeValueIndexedSet(height, width, radius, new List<Geometry.Curve2> {RoundedRectangle(width, height, radius)});

    /// <summary>
    /// An angle (L): a vertical leg of the height and web thickness on the left, a horizontal leg of
    /// the width and flange thickness at the foot, the root corner rounded by the web fillet and the
    /// two leg tips by the flange fillet. The flags mirror it left-right (isEnabled) and upside down
    /// (isLocked); a mirror of the section toggles isEnabled.
    /// </summary>
    public static FullCalibration CreateRectangleSection(double height, double width, double webThickness, double flangeThickness, double webFillet, double flangeFillet, bool isEnabled, bool isLocked)
    {
      var outline = Outline(isEnabled, isLocked, (0, 0, 0), (width, 0, 0), (width, flangeThickness, flangeFillet), (webThickness, flangeThickness, webFillet), (webThickness, height, flangeFillet), (0, height, 0));
      return new FullCalibration(height, width, webThickness, flangeThickness, webFillet, flangeFillet, isEnabled, isLocked, outline);
    }

    /// <summary>
    /// A channel (C): a web of the height and web thickness on the left, flanges of the width and
    /// flange thickness at head and foot, root corners rounded by the web fillet and flange tips by
    /// the flange fillet; isEnabled mirrors it left-right (a mirror of the section toggles it).
    /// </summary>
    public static FlaggedCalibration CreateBoxSection(double height, double width, double webThickness, double flangeThickness, double webFillet, double flangeFillet, bool isEnabled)
    {
      var outline = Outline(isEnabled, false, (0, 0, 0), (width, 0, 0), (width, flangeThickness, flangeFillet), (webThickness, flangeThickness, webFillet),
        (webThickness, height - flangeThickness, webFillet), (width, height - flangeThickness, flangeFillet), (width, height, 0), (0, height, 0));
      return new FlaggedCalibration(height, width, webThickness, flangeThickness, webFillet, flangeFillet, isEnabled, outline);
    }

    /// <summary>
    /// A doubly symmetric I section: flanges of the width and flange thickness at head and foot, a
    /// centred web of the web thickness, root corners rounded by the web fillet and the inner flange
    /// tips by the flange fillet.
    /// </summary>
    public static StepBandSet CreateBoxTube(double height, double width, double webThickness, double flangeThickness, double webFillet, double flangeFillet)
    {
      var outline = IOutline(height, width, width, webThickness, flangeThickness, flangeThickness, webFillet, flangeFillet);
      return new StepBandSet(height, width, webThickness, flangeThickness, webFillet, flangeFillet, outline);
    }

    /// <summary>
    /// A tee: a flange of the width and flange thickness at the head, a centred web of the web
    /// thickness down to the foot, root corners rounded by the web fillet and the flange tips' under
    /// side by the flange fillet; isEnabled mirrors it left-right (the tee is symmetric, so a
    /// mirror of the section returns it unchanged).
    /// </summary>
    public static ToleranceBandSet CreateCappedSection(double height, double width, double webThickness, double flangeThickness, double webFillet, double flangeFillet, bool isEnabled)
    {
      double left = (width - webThickness) / 2, right = (width + webThickness) / 2, under = height - flangeThickness;
      var outline = Outline(isEnabled, false, (left, 0, 0), (right, 0, 0), (right, under, webFillet), (width, under, flangeFillet), (width, height, 0),
        (0, height, 0), (0, under, flangeFillet), (left, under, webFillet));
      return new ToleranceBandSet(height, width, webThickness, flangeThickness, webFillet, flangeFillet, isEnabled, outline);
    }

    /// <summary>
    /// A welded I section of the height with its own top and bottom flange widths and thicknesses, a
    /// centred web of the web thickness, root corners rounded by the fillet radius.
    /// </summary>
    public static ExtendedCalibration CreateIBeamSection(double height, double topFlangeWidth, double bottomFlangeWidth, double webThickness, double topFlangeThickness, double bottomFlangeThickness, double filletRadius)
    {
      var outline = IOutline(height, topFlangeWidth, bottomFlangeWidth, webThickness, topFlangeThickness, bottomFlangeThickness, filletRadius, 0);
      return new ExtendedCalibration(height, topFlangeWidth, bottomFlangeWidth, webThickness, topFlangeThickness, bottomFlangeThickness, filletRadius, outline);
    }

    /// <summary>
    /// A cold-formed Z: a centred web of the height and web thickness, the foot flange of the flange
    /// length to the right and the head flange of the same length to the left, both of the flange
    /// thickness, root corners rounded by the inner fillet and the flange tips by the flange fillet.
    /// </summary>
    public static FlaggedCurve CreatePlaceholderSection(double height, double flangeLength, double flangeThickness, double webThickness, double innerFillet, double flangeFillet)
    {
      var outline = Outline(false, false, (0, 0, 0), (flangeLength, 0, 0), (flangeLength, flangeThickness, flangeFillet), (webThickness, flangeThickness, innerFillet), (webThickness, height, 0),
        (webThickness - flangeLength, height, 0), (webThickness - flangeLength, height - flangeThickness, flangeFillet), (0, height - flangeThickness, innerFillet));
      return new FlaggedCurve(height, flangeLength, flangeThickness, webThickness, innerFillet, flangeFillet, false, outline);
    }

    /// <summary>
    /// A solid round bar of the diameter, outlined by its circle.
    /// </summary>
    public static SingleCalibration CreateRoundBar(double diameter) =>
      new SingleCalibration(diameter, new List<Geometry.Curve2> {new Geometry.Circle {Origin = new Geometry.Vector3D(), Axis = Geometry.Vector3.UnitZ, Angle = diameter / 2}});

    /// <summary>
    /// A general section of the given outline curves (no standard shape's values). With joinChains
    /// the curves are put in chain order first (pieces that meet end to start follow each other, one
    /// closed or open chain after another); without it they stay in the order given.
    /// </summary>
    public static EmptyCalibration AnalyzeProfile(IEnumerable<Geometry.Curve2> curves, bool joinChains)
    {
      var list = curves.ToList();
      if (joinChains && list.Count > 1)
        list = App.Geometry.GeometryExtensions.MergeCloseChains(list).SelectMany(chain => chain.Curves).ToList();
      return new EmptyCalibration(list);
    }

    /// <summary>
    /// A Z section (as the mirror of BoundedRateSet and its torsion constant read it) of the
    /// height and web thickness, the head flange (outstand width and thickness from the web face) to
    /// the left and the foot flange to the right, square corners; isEnabled mirrors it left-right.
    /// Mirroring the section swaps the two flanges (a Z mirrored is the swapped Z turned half round).
    /// </summary>
    public static BoundedRateSet CreateZSection(double height, double webThickness, double topWidth, double topThickness, double bottomWidth, double bottomThickness, bool isEnabled)
    {
      var outline = Outline(isEnabled, false, (0, 0, 0), (webThickness + bottomWidth, 0, 0), (webThickness + bottomWidth, bottomThickness, 0), (webThickness, bottomThickness, 0),
        (webThickness, height, 0), (-topWidth, height, 0), (-topWidth, height - topThickness, 0), (0, height - topThickness, 0));
      return new BoundedRateSet(height, webThickness, topWidth, topThickness, bottomWidth, bottomThickness, isEnabled, outline);
    }

    /// <summary>
    /// A curved plate (ThreeValueSet mirrors as a section symmetric about one plane only) whose
    /// centre line is an arc of the radius sweeping the angle, centred on the
    /// vertical axis and bulging upward, of the thickness; outlined by its outer and inner arcs (each
    /// in sixteen chords) and the two end cuts.
    /// </summary>
    public static ThreeValueSet CreateArcSection(double radius, double angle, double thickness)
    {
      var corners = new List<Geometry.Vector3D>();
      double outer = radius + thickness / 2, inner = System.Math.Max(0, radius - thickness / 2), first = System.Math.PI / 2 - angle / 2;
      for (var k = 0; k <= 16; k++)
        corners.Add(new Geometry.Vector3D {X = outer * System.Math.Cos(first + angle * k / 16), Y = outer * System.Math.Sin(first + angle * k / 16)});
      for (var k = 16; k >= 0; k--)
        corners.Add(new Geometry.Vector3D {X = inner * System.Math.Cos(first + angle * k / 16), Y = inner * System.Math.Sin(first + angle * k / 16)});
      corners.Add(new Geometry.Vector3D {X = corners[0].X, Y = corners[0].Y});
      return new ThreeValueSet(radius, angle, thickness, new List<Geometry.Curve2> {new Geometry.Polyline {Corners = corners}});
    }

    /// <summary>
    /// A channel with tapered flanges (as the mirror of WeightedBandSet and its torsion constant and
    /// shear area read it), a web of the height and web thickness on the left, flanges of the
    /// width whose mean thickness falls by the slope across the flange (tip thickness = mean - slope x
    /// width / 2, root thickness = tip + slope x (width - web thickness), as the torsion constant takes
    /// them), root corners rounded by the root fillet and flange tips by the toe fillet; isEnabled
    /// mirrors it left-right (a mirror of the section toggles it).
    /// </summary>
    public static WeightedBandSet CreateStiffenedSection(double height, double width, double webThickness, double flangeThickness, double slope, double rootFillet, double toeFillet, bool isEnabled)
    {
      double tip = flangeThickness - slope * width / 2, root = tip + slope * (width - webThickness);
      var outline = Outline(isEnabled, false, (0, 0, 0), (width, 0, 0), (width, tip, toeFillet), (webThickness, root, rootFillet), (webThickness, height - root, rootFillet),
        (width, height - tip, toeFillet), (width, height, 0), (0, height, 0));
      return new WeightedBandSet(height, width, webThickness, flangeThickness, slope, rootFillet, toeFillet, isEnabled, outline);
    }

    /// <summary>
    /// A rectangular tube (the torsion constant of RangedCalibration is Bredt's formula of a hollow
    /// rectangle) of the height and width with its own wall
    /// thicknesses for the sides (web) and for top and bottom (flange), outlined by its outer and
    /// inner rectangles centred on the origin, corners rounded by the outer and inner radii.
    /// </summary>
    public static RangedCalibration CreateTubeSection(double height, double width, double webThickness, double flangeThickness, double innerRadius, double outerRadius)
    {
      var outline = new List<Geometry.Curve2> {RoundedRectangle(width, height, outerRadius)};
      if (width - 2 * webThickness > 0 && height - 2 * flangeThickness > 0)
        outline.Add(RoundedRectangle(width - 2 * webThickness, height - 2 * flangeThickness, innerRadius));
      return new RangedCalibration(height, width, webThickness, flangeThickness, innerRadius, outerRadius, outline);
    }

    /// <summary>
    /// An I section (as ModelFactory and the torsion constant and inertia of App.Curves.Curve2 read
    /// it) of the height whose web is cut by an opening of the given
    /// height at mid depth (web left: height - opening - 2 x flange thickness), i.e. two tees, with
    /// flanges of the width and thickness at head and foot (RateC, RateD), the web thickness, root
    /// corners rounded by the web fillet and flange tips by the flange fillet. Null when the opening
    /// leaves no web.
    /// </summary>
    public static App.Curves.Curve2 CreateLippedChannel(double height, double opening, double flangeWidth, double webThickness, double flangeThickness, double webFillet, double flangeFillet)
    {
      double stub = (height - opening) / 2;
      if (stub - flangeThickness <= 0) return null;
      double half = flangeWidth / 2, web = webThickness / 2;
      var outline = Outline(false, false, (0, 0, 0), (flangeWidth, 0, 0), (flangeWidth, flangeThickness, flangeFillet), (half + web, flangeThickness, webFillet), (half + web, stub, 0),
        (half - web, stub, 0), (half - web, flangeThickness, webFillet), (0, flangeThickness, flangeFillet));
      var top = Outline(true, true, (0, 0, 0), (flangeWidth, 0, 0), (flangeWidth, flangeThickness, flangeFillet), (half + web, flangeThickness, webFillet), (half + web, stub, 0),
        (half - web, stub, 0), (half - web, flangeThickness, webFillet), (0, flangeThickness, flangeFillet));
      // Each tee is centred on its own extent; the foot tee is moved down and the head tee up so
      // that the opening lies between them.
      var curves = outline.Select(curve => Shift((Geometry.Polyline)curve, -(height - stub) / 2)).Concat(top.Select(curve => Shift((Geometry.Polyline)curve, (height - stub) / 2))).ToList();
      return new App.Curves.Curve2(height, opening, flangeWidth, flangeWidth, webThickness, flangeThickness, webFillet, flangeFillet, curves);
    }

    private static Geometry.Polyline Shift(Geometry.Polyline polyline, double dy) =>
      new Geometry.Polyline {Corners = polyline.Corners.Select(p => new Geometry.Vector3D {X = p.X, Y = p.Y + dy}).ToList()};

    private static List<Geometry.Curve2> IOutline(double height, double topWidth, double bottomWidth, double webThickness, double topThickness, double bottomThickness, double webFillet, double flangeFillet)
    {
      double half = System.Math.Max(topWidth, bottomWidth) / 2, web = webThickness / 2, top = height - topThickness;
      return Outline(false, false, (half - bottomWidth / 2, 0, 0), (half + bottomWidth / 2, 0, 0), (half + bottomWidth / 2, bottomThickness, flangeFillet),
        (half + web, bottomThickness, webFillet), (half + web, top, webFillet), (half + topWidth / 2, top, flangeFillet), (half + topWidth / 2, height, 0),
        (half - topWidth / 2, height, 0), (half - topWidth / 2, top, flangeFillet), (half - web, top, webFillet), (half - web, bottomThickness, webFillet),
        (half - bottomWidth / 2, bottomThickness, flangeFillet));
    }

    /// <summary>
    /// The closed outline through the corners (x, y, fillet radius), counter-clockwise, centred on
    /// the origin by its extent and mirrored left-right and/or upside down; each rounded corner is
    /// cut back by its radius and swept in eight chords.
    /// </summary>
    private static List<Geometry.Curve2> Outline(bool mirrorX, bool mirrorY, params (double X, double Y, double Radius)[] corners)
    {
      double cx = (corners.Min(c => c.X) + corners.Max(c => c.X)) / 2, cy = (corners.Min(c => c.Y) + corners.Max(c => c.Y)) / 2;
      var points = new List<Geometry.Vector3D>();
      for (var i = 0; i < corners.Length; i++)
      {
        var (x, y, r) = corners[i];
        var prev = corners[(i + corners.Length - 1) % corners.Length];
        var next = corners[(i + 1) % corners.Length];
        double ux = prev.X - x, uy = prev.Y - y, vx = next.X - x, vy = next.Y - y;
        double lu = System.Math.Sqrt(ux * ux + uy * uy), lv = System.Math.Sqrt(vx * vx + vy * vy);
        var half = System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, (ux * vx + uy * vy) / (lu * lv)))) / 2;
        var cut = r > 0 && half > 1e-9 ? r / System.Math.Tan(half) : 0;
        if (cut <= 0 || cut > lu || cut > lv)
        {
          points.Add(new Geometry.Vector3D {X = x, Y = y});
          continue;
        }
        // The fillet centre lies on the bisector at r / sin(half); the arc runs between the two cut points.
        double bx = ux / lu + vx / lv, by = uy / lu + vy / lv, lb = System.Math.Sqrt(bx * bx + by * by);
        double ox = x + bx / lb * r / System.Math.Sin(half), oy = y + by / lb * r / System.Math.Sin(half);
        double a0 = System.Math.Atan2(y + uy / lu * cut - oy, x + ux / lu * cut - ox), a1 = System.Math.Atan2(y + vy / lv * cut - oy, x + vx / lv * cut - ox);
        var sweep = a1 - a0;
        while (sweep > System.Math.PI) sweep -= 2 * System.Math.PI;
        while (sweep < -System.Math.PI) sweep += 2 * System.Math.PI;
        for (var k = 0; k <= 8; k++)
          points.Add(new Geometry.Vector3D {X = ox + r * System.Math.Cos(a0 + sweep * k / 8), Y = oy + r * System.Math.Sin(a0 + sweep * k / 8)});
      }
      points.Add(new Geometry.Vector3D {X = points[0].X, Y = points[0].Y});
      var placed = points.Select(p => new Geometry.Vector3D {X = (mirrorX ? cx - p.X : p.X - cx), Y = (mirrorY ? cy - p.Y : p.Y - cy)}).ToList();
      // A mirror in one axis turns the outline clockwise; reversing keeps it counter-clockwise.
      if (mirrorX != mirrorY) placed.Reverse();
      return new List<Geometry.Curve2> {new Geometry.Polyline {Corners = placed}};
    }

    private static Geometry.Polyline RoundedRectangle(double width, double height, double radius)
    {
      radius = System.Math.Max(0, System.Math.Min(radius, System.Math.Min(width, height) / 2));
      var corners = new List<Geometry.Vector3D>();
      // Corner centres counter-clockwise from the lower right; each corner sweeps a quarter turn.
      var centres = new[] {(width / 2 - radius, -height / 2 + radius), (width / 2 - radius, height / 2 - radius), (-width / 2 + radius, height / 2 - radius), (-width / 2 + radius, -height / 2 + radius)};
      for (var c = 0; c < 4; c++)
      {
        var steps = radius > 0 ? 8 : 0;
        for (var k = 0; k <= steps; k++)
        {
          var angle = (c - 1) * System.Math.PI / 2 + (steps == 0 ? System.Math.PI / 4 : k * System.Math.PI / 2 / steps);
          var reach = radius > 0 ? radius : 0;
          corners.Add(new Geometry.Vector3D {X = centres[c].Item1 + reach * System.Math.Cos(angle), Y = centres[c].Item2 + reach * System.Math.Sin(angle)});
        }
      }
      corners.Add(new Geometry.Vector3D {X = corners[0].X, Y = corners[0].Y});
      return new Geometry.Polyline {Corners = corners};
    }
  }
}
