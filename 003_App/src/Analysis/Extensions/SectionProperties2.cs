/*
 * Extension methods that turn analysis model objects into geometry, areas, local frames and
 * weighted result groups. AnalyzeMembers explodes and tessellates each element's curve into
 * segments and makes one Asset per segment. A section is built once per placement and reused
 * through a dictionary shared by all elements of one call. Transform and frame methods build an
 * orthonormal basis from an asset's root point and the vectors from GetSpanLength and
 * MeasureAngle. Several entry points cast to dynamic so the overload is chosen by the object's
 * runtime type. Most methods log and return null or zero when their input is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.FileLookup;
using App.Instruments2;
using App.Parameters;
using App.Portfolio;
using App.Schedules;
using Chains;
using Charting.Filters;
using Charting.Layout;
using Charting.Panels;
using Contouring.Text;
using Defaults;
using Diagnostics2;
using Extensions2;
using Finance.Core;
using Geometry;
using Geometry.Model;
using GeometryExtensions;
using Layout;
using Models;
using GeometrySegment = Geometry.Model.Segment;
using ModelGroup = Models.Group;
using InstrumentGroup = App.Instruments2.Group;
using InstrumentSegment = App.Instruments2.Segment;
using ChainShape = RecordContracts.Shape;

namespace Analysis.Extensions
{
    public static partial class SectionProperties2
    {
        /// <summary>
        /// Returns one inner list per input element, in input order. If an element throws, it gets
        /// an empty list, so positions still match. For example, three elements where the second
        /// fails give [assets, empty, assets].
        /// </summary>
        public static List<List<Asset>> AnalyzeMembers(this List<BodyBase> lstBarCluster, double stepAngle = 0.15707963267948966, int stepLength = 10)
        {
            // Section cache shared by every element in this call, so elements with the same Host
            // reuse one Placement. It is created fresh on each call, so nothing is cached between
            // calls.
            var yo = new Dictionary<Measure, object>();
            var r = new List<List<Asset>>();
            foreach (var ibHostedFrameElement in lstBarCluster)
                try
                {
                    // The dynamic cast picks the overload from Host's runtime type. If no overload
                    // matches, the runtime binder throws, and that exception is handled by the
                    // catch below like any other failure.
                    r.Add(AnalyzeMembers((dynamic)ibHostedFrameElement.Host, ibHostedFrameElement.Curve, ibHostedFrameElement.Mark, stepAngle, stepLength, ref yo));
                }
                catch (Exception e)
                {
                    r.Add(new List<Asset>());
                    var lbl_removefields = StringTable.UnknownLabel();
                    // The label stays the unknown-label text unless the element and its Mark are
                    // both present.
                    if (ibHostedFrameElement != null && ibHostedFrameElement.Mark != null) lbl_removefields = StringTable.LabelPrefix() + ibHostedFrameElement.Mark;
                    var stringMessage = StringTable.GetString1();
                    // An inner exception message is used only when it is non-empty; otherwise the
                    // outer message is used.
                    if (e.InnerException != null && !string.IsNullOrEmpty(e.InnerException.Message))
                        stringMessage = e.InnerException.Message;
                    else
                        stringMessage = e.Message; //e.InnerException will often have an informative message
                    Logger.LogError(StringTable.AnalysisErrorPrefix() + lbl_removefields + StringTable.ErrorSeparator() + stringMessage);
                }

            return r;
        }


        /// <summary>
        /// Builds the assets for one curve. The section cache is passed by ref and filled here on a
        /// miss.
        /// </summary>
        private static List<Asset> AnalyzeMembers(PlacementInfo hs, Curve3 crva, string mark, double stepAngle, int stepLength, ref Dictionary<Measure, object> Reinforcing_To_RobotProcessingLines_Lookup)
        {
            // NURBS curves are rejected before the placement is checked. A null curve does not
            // match this test and goes on.
            if (crva is NurbsCurve) //use is to prevent null exception
            {
                Logger.LogError(StringTable.NurbsNotSupported());
                return new List<Asset>();
            }

            if (hs == null)
            {
                Logger.LogError(StringTable.NullPlacement());
                return new List<Asset>();
            }

            // Only open curves get an axis. The open-curve branch below needs it to orient the
            // offset, and closed curves use the raw offset.
            var isClosed = GeometryExtensions3.DynamicIsClosed(crva, 1e-06);
            Line2 axis = null;
            if (!isClosed) axis = GeometryExtensions2.ToAxisDynamic(crva, 1e-06);

            Placement section;
            // On a hit, the `as` cast gives null if the cached value is not a Placement. On a
            // miss, the new section is stored so later elements with the same host skip
            // BuildSection.
            if (Reinforcing_To_RobotProcessingLines_Lookup.ContainsKey(hs))
                section = Reinforcing_To_RobotProcessingLines_Lookup[hs] as Placement;
            else
            {
                section = BuildSection(hs);
                Reinforcing_To_RobotProcessingLines_Lookup[hs] = section;
            }

            var robotCuttingLines = new List<Asset>();
            // Each exploded part is tessellated with stepAngle and stepLength and then split into
            // segments. Every segment gives one Asset sharing the cached section, the style and
            // the mark.
            foreach (var part in GeometryExtensions3.Explode(crva))
            {
                foreach (var segment in GeometryExtensions3.ToSegments(CurveExtensions2.TessellateDynamic(part, stepAngle, stepLength)))
                    if (isClosed)
                        robotCuttingLines.Add(FaceFactory.CreateAsset(segment, section, hs.Offset, FaceFactory.GetStyle(StringTable.DefaultStyleKey()), Flags2.Default, mark));
                    else
                    {
                        // For open curves, the offset is reoriented from the curve axis direction
                        // and this segment's own direction before the asset is made.
                        var direction = CurveExtensions2.OrientOffset(axis.Direction, hs.Offset, GeometryExtensions3.SegmentDirection(segment, 1e-06));
                        robotCuttingLines.Add(FaceFactory.CreateAsset(segment, section, direction, FaceFactory.GetStyle(StringTable.DefaultStyleKey()), Flags2.Default, mark));
                    }
            }

            return robotCuttingLines;
        }


        /// <summary>
        /// Picks the shape in three cases. A null anchor logs an error and gets an unnamed
        /// ValueSetC. An anchor without a single matching leg logs a warning and gets a ValueSetC
        /// named after the anchor, or the fallback string when its name is null. Otherwise the
        /// first matching section is used. The shape is then wrapped with the info's Style and
        /// Name.
        /// </summary>
        private static Placement BuildSection(PlacementInfo info)
        {
            var anchor = info.Anchor;
            BaseShape shape;
            if (anchor == null)
            {
                Logger.LogError(StringTable.NullAnchor());
                shape = new ValueSetC();
            }
            else if (!HasSingleMatchingLeg(anchor))
            {
                var name = anchor.Name ?? StringTable.GetString1();
                Logger.LogWarning(StringTable.NoMatchingSectionPrefix() + name + StringTable.NoMatchingSectionSuffix());
                shape = new ValueSetC { Name = name };
            }
            else
                shape = FindFirstMatchingSection(anchor);

            return FaceFactory.CreatePlacement(info.Style, shape, info.Name);
        }


        /// <summary>
        /// Returns 0 when ReportIfNull reports the group. Otherwise the group is promoted to Sample
        /// data and its area is measured with tolerance 1e-06.
        /// </summary>
        public static double ComputeArea(this ModelGroup group)
        {
            if (!ReportIfNull(group, true, true, null, StringTable.GetString1(), StringTable.AreaCaller()))
                return GeometryExtensions3.Area(PairedExtensions.Promote<Node, Sample>(group), 1e-06);
            return 0d;
        }

        public static double ComputeArea(this Port port)
        {
            if (!ReportIfNull(port, StringTable.GetString1(), StringTable.AreaCaller()))
                return GeometryExtensions3.Area(port.Scope, 1e-06);
            return 0d;
        }

        /// <summary>
        /// The length is not squared; only Ratio is. For example, length 2 and ratio 3 give 2 * 9 /
        /// 4 * π = 4.5π ≈ 14.14.
        /// </summary>
        public static double ComputeArea(this ScaleNode node)
        {
            if (!ReportIfNull((Unit)node, StringTable.GetString1(), StringTable.AreaCaller()))
                return GetLength(node) * node.Ratio * node.Ratio / 4d * Math.PI;
            return 0d;
        }

        /// <summary>
        /// The dynamic call picks a ComputeArea overload, including the private ChainShape one,
        /// from the runtime type of position. The dynamic result is converted to double on return,
        /// and 0 is returned when ReportIfInvalid reports.
        /// </summary>
        public static double ToDoubleValue(this ContractPosition position)
        {
            dynamic value;
            if (!ReportIfInvalid(position, StringTable.GetString1(), nameof(ToDoubleValue)))
                value = ComputeArea((dynamic)position);
            else
                value = 0;
            return value;
        }

        private static double ComputeArea(this ChainShape shape) => NodeAccess.Area(shape);


        public static Transform2 BuildTransformationMatrix(this Asset asset)
        {
            if (ReportIfNull(asset, StringTable.GetString1(), StringTable.TransformCaller())) return null;

            // The vector from the origin to the root point becomes the translation part of the
            // result.
            var origin = asset.Root.Point - Point2.Origin;
            var unitX = Vector.UnitX;
            var unitY = Vector.UnitY;
            var unitZ = Vector.UnitZ;
            var axis = GetSpanLength(asset, true);
            var normal = MeasureAngle(asset);
            var binormal = GeometryExtensions3.Cross(normal, axis);

            // Entry [i, j] is the dot product of world axis i with basis vector j. So columns 0, 1
            // and 2 hold the components of axis, binormal and normal.
            var rotation = new Transform2();
            rotation.Matrix[0, 0] = GeometryExtensions3.Dot(unitX, axis);
            rotation.Matrix[0, 1] = GeometryExtensions3.Dot(unitX, binormal);
            rotation.Matrix[0, 2] = GeometryExtensions3.Dot(unitX, normal);
            rotation.Matrix[1, 0] = GeometryExtensions3.Dot(unitY, axis);
            rotation.Matrix[1, 1] = GeometryExtensions3.Dot(unitY, binormal);
            rotation.Matrix[1, 2] = GeometryExtensions3.Dot(unitY, normal);
            rotation.Matrix[2, 0] = GeometryExtensions3.Dot(unitZ, axis);
            rotation.Matrix[2, 1] = GeometryExtensions3.Dot(unitZ, binormal);
            rotation.Matrix[2, 2] = GeometryExtensions3.Dot(unitZ, normal);
            rotation.Matrix[3, 3] = 1d;

            // The product is translation times rotation times FixedTransform, so FixedTransform's
            // axis permutation sits next to the rotation.
            return CurveFactory.Translation(origin) * rotation * FixedTransform;
        }

        /// <summary>
        /// A new matrix is built on every access. With standard dot products, row 0 takes the input
        /// Z component, row 1 X and row 2 Y, so it is a fixed permutation of axes.
        /// </summary>
        private static Transform2 FixedTransform
        {
            get
            {
                var fromX = Vector.UnitX;
                var fromY = Vector.UnitY;
                var fromZ = Vector.UnitZ;
                var toX = Vector.UnitZ;
                var toY = Vector.UnitX;
                var toZ = Vector.UnitY;

                var transform = new Transform2();
                transform.Matrix[0, 0] = GeometryExtensions3.Dot(toX, fromX);
                transform.Matrix[0, 1] = GeometryExtensions3.Dot(toX, fromY);
                transform.Matrix[0, 2] = GeometryExtensions3.Dot(toX, fromZ);
                transform.Matrix[1, 0] = GeometryExtensions3.Dot(toY, fromX);
                transform.Matrix[1, 1] = GeometryExtensions3.Dot(toY, fromY);
                transform.Matrix[1, 2] = GeometryExtensions3.Dot(toY, fromZ);
                transform.Matrix[2, 0] = GeometryExtensions3.Dot(toZ, fromX);
                transform.Matrix[2, 1] = GeometryExtensions3.Dot(toZ, fromY);
                transform.Matrix[2, 2] = GeometryExtensions3.Dot(toZ, fromZ);
                transform.Matrix[3, 3] = 1d;
                return transform;
            }
        }


        /// <summary>
        /// Returns null for a null asset, and an empty list when the placement is not a
        /// ScheduleRecord. Otherwise curves are built from the record's Compounding over the
        /// root-to-parent range, using the MeasureAngle vector.
        /// </summary>
        public static List<Curve3> GetMemberSegments(this Asset asset, double tolerance = 1e-06)
        {
            if (ReportIfNull(asset, StringTable.GetString1(), StringTable.SegmentsCaller())) return null;

            var record = asset.Placement as ScheduleRecord;
            if (record == null) return new List<Curve3>();

            return NodeAccess.BuildCurves(record.Compounding, GetMemberRange(asset), MeasureAngle(asset), tolerance);
        }

        /// <summary>
        /// The range runs from the root point to the parent point; it is null when the asset is
        /// reported.
        /// </summary>
        public static GeometrySegment GetMemberRange(this Asset asset)
        {
            if (!ReportIfNull(asset, StringTable.GetString1(), StringTable.StringAt866()))
                return new GeometrySegment { Start = asset.Root.Point, End = asset.Parent.Point };
            return null;
        }


        public static EntryList ToAnalysisResult(this Element2 element)
        {
            if (ReportIfNull(element, StringTable.GetString1(), nameof(ToAnalysisResult))) return null;
            // The runtime type chooses among the Customer, InstrumentGroup and general Element2
            // overloads of BuildResult.
            return BuildResult((dynamic)element);
        }

        public static EntryList BuildResult(this Customer customer)
        {
            if (ReportIfNull((Element2)customer, StringTable.GetString1(), StringTable.ResultCaller())) return null;

            // A customer gives one weighted point from its address, weighted by LoyaltyScore, in a
            // group named after the customer.
            var point = GeometryFactory.CreatePKWithCurve(customer.Name, GeometryFactory.CreatePdFromElement((Candidate)customer.Address), customer.LoyaltyScore);
            return GeometryFactory.CreatePjGroup(customer.Name, new List<WeightedPoint> { point });
        }

        public static EntryList BuildResult(this InstrumentGroup group)
        {
            if (ReportIfNull((Element2)group, StringTable.GetString1(), StringTable.ResultCaller())) return null;

            // All returns true for an empty Segments list, so an empty group also logs this
            // warning. The points are built either way.
            if (group.Segments.All(IsBaseNull))
                Logger.LogWarning(StringTable.SegmentsMissingBase());

            var points = group.Segments.Select(CreateShape).ToList();
            return GeometryFactory.CreatePjGroup(group.Name, points);
        }

        public static EntryList BuildResult(this Element2 element)
        {
            if (ReportIfNull(element, StringTable.GetString1(), StringTable.ResultCaller())) return null;

            // Holdings are resolved with a null payment as context.
            var holdings = DispatchResolveWithContext(element, (Payment)null);

            // A zero total or zero capacity only logs a warning; the result is still built.
            var total = x89fce4b51ab15071(element);
            if (total == 0d) Logger.LogWarning(StringTable.ZeroTotalWarning());

            var capacity = GetCapacity(element);
            if (capacity == 0d) Logger.LogWarning(StringTable.ZeroCapacityWarning());

            var points = new List<WeightedPoint>();
            // Each item's weight is total times its holding weight, so Weights must be at least as
            // long as Items. For example, total 100 with weights 0.2 and 0.5 gives 20 and 50.
            for (var i = 0; i < holdings.Items.Count(); i++)
                points.Add(new WeightedPoint
                {
                    Point = holdings.Items[i],
                    Weight = total * holdings.Weights[i],
                    Name = holdings.Items[i].Name
                });

            // Any unused capacity becomes a named entry with a null point. For example, capacity
            // 120 and total 100 add a remainder of 20; when total is equal or greater, nothing is
            // added.
            if (total < capacity)
            {
                points.Add(new WeightedPoint { Point = null, Weight = capacity - total, Name = StringTable.RemainderName() });
                Logger.LogInfo(StringTable.RemainderAdded());
            }

            return GeometryFactory.CreatePjGroup(element.Mark, points);
        }

        private static Holding ToSectionProperty(BaseShape shape)
        {
            if (shape != null) return GeometryFactory.CreatePdFromElement((Candidate)shape);
            return null;
        }


        /// <summary>
        /// Frame at the node point, spanned by the X and Y axes of its Size.
        /// </summary>
        public static Frame GetStressSummary(this Node node)
        {
            if (!ReportIfNull(node, StringTable.GetString1(), StringTable.SummaryCaller()))
                return CurveFactory.CreateFrame(node.Point, node.Size.XAxis, node.Size.YAxis);
            return null;
        }

        /// <summary>
        /// Returns null when the asset is null or either vector is missing. The object cast makes
        /// the null test ignore any == overload on Vector.
        /// </summary>
        public static Frame GetStressSummary(this Asset asset)
        {
            var axis = asset != null ? GetSpanLength(asset, true) : null;
            Vector binormal;
            if (asset == null)
                binormal = null;
            else
            {
                var normal = MeasureAngle(asset);
                binormal = (object)normal == null ? null : GeometryExtensions3.Cross(normal, axis);
            }

            if (axis == null || binormal == null) return null;
            return CurveFactory.CreateFrame(asset.Root.Point, axis, binormal);
        }

        /// <summary>
        /// Any exception from the centroid calculation is swallowed and treated as a missing
        /// centroid.
        /// </summary>
        public static Frame GetStressSummary(this Section section)
        {
            var bounds = section != null ? ResolveRateBracket(section) : null;

            Point2 center;
            try
            {
                center = section != null ? NodeAccess.Centroid((ChainShape)section, 1e-06) : null;
            }
            catch
            {
                center = null;
            }

            // The vertex mean replaces the centroid only when bounds exist, since no frame is
            // returned without bounds.
            if (bounds != null && center == null)
            {
                Logger.LogWarning(StringTable.CentroidFallback());
                center = GeometryExtensions3.Mean((IEnumerable<Point2>)NodeAccess.Vertices((ChainShape)section, false));
            }

            if (bounds == null) return null;
            return new Frame(center, bounds.XAxis, bounds.YAxis, bounds.ZAxis);
        }

        /// <summary>
        /// One frame per sample, in sample order; an entry may be null when its bounds cannot be
        /// resolved.
        /// </summary>
        public static List<Frame> GetStressSummaries(this ModelGroup group)
        {
            if (!ReportIfNull(group, true, true, null, StringTable.GetString1(), StringTable.SummaryCaller()))
                return group.Samples.Select(sample => GetStressSummary(sample, group)).ToList();
            return null;
        }

        public static Frame GetStressSummary(this Sample sample, ModelGroup group)
        {
            var bounds = sample != null ? ResolveRateBracket(sample, group) : null;
            if (bounds == null) return null;

            // The origin is the mean of the group's node points at this sample's indices.
            return new Frame(GeometryExtensions3.Mean(sample.Indices.Select(index => NodePoint(group, index))), bounds.XAxis, bounds.YAxis, bounds.ZAxis);
        }


        /// <summary>
        /// Rectangle, Circle and Polygon map to library entry names. Any other kind logs a warning
        /// and returns null. A found entry that is not a BaseShape also gives null through the `as`
        /// cast.
        /// </summary>
        public static BaseShape GetSectionByType(this ShapeKind kind)
        {
            var library = StringTable.SectionLibraryPath();
            string name = null;
            switch (kind)
            {
                case ShapeKind.Rectangle:
                    name = StringTable.RectangleSectionName();
                    break;
                case ShapeKind.Circle:
                    name = StringTable.CircleSectionName();
                    break;
                case ShapeKind.Polygon:
                    name = StringTable.PolygonSectionName();
                    break;
                case ShapeKind.None:
                case ShapeKind.Custom:
                default:
                    Logger.LogWarning(StringTable.UnsupportedShapeKind() + kind.ToString());
                    return null;
            }

            if (name != null) return (object)PathIndex.FindEntry(library, name, true, true) as BaseShape;
            return null;
        }
    }
}
