/*
 * Turns pivot bindings into lists of frame-member records and adds extension methods that measure,
 * frame and outline model objects. TraceAll sends each binding to TraceRays and passes one shared
 * dictionary, so BuildSourceModel builds section metrics only once per quote. TraceRays
 * discretizes the binding's curve into segments and orients each member from the quote's Amount,
 * directly for closed curves and through a fitted plane for open ones. Across the other members, a
 * true result from Validate means an early exit with 0.0 or null.
 */
using Annotations3;
using App.Catalog;
using App.Geometry;
using App.Graph2;
using App.Models3;
using App.Quoting;
using Diagnostics;
using Drawing;
using Geometry;
using Geometry.Sections;
using Geometry6;
using Ledger.Scaling;
using Loading;
using Mechanics;
using Model;
using Models;
using Pricing;
using Records4;
using Resources;
using Valuation;
using System;
using System.Collections.Generic;
using System.Linq;
using ShapeExtensions = Geometry.Sections.ShapeExtensions;
using Sample = Models.Sample;
using Element2 = App.Graph2.Element2;
using GraphExtensions = GraphBuilding.GraphExtensions;
namespace Geometry4
{
	public static partial class DynamicBindingHelpers
	{

		public static List<List<DataRecord>> TraceAll(this List<IPivotBinding> ad, double ae = 0.15707963267948966, int af = 10)
		{
			List<List<DataRecord>> list = new List<List<DataRecord>>();
			// Keyed by quote and shared by every binding in the loop, so bindings that reference
			// the same quote reuse one metrics object.
			Dictionary<AbstractTypeRule, object> dictionary = new Dictionary<AbstractTypeRule, object>();
			foreach (IPivotBinding current in ad)
			{
				// A failing binding still adds an empty list, so the output stays index-aligned
				// with the input and later bindings are still traced.
				try
				{
					list.Add(TraceRays(current.Extent, current.Pivot, current.Name, ae, af, ref dictionary));
				}
				catch (Exception ex)
				{
					list.Add(new List<DataRecord>());
					string value = StringTable.UnknownElementName();
					if (current != null && current.Name != null)
					{
						value = StringTable.ElementNamePrefix() + current.Name;
					}
					string text = StringTable.Text010();
					// A non-empty inner exception message is preferred; otherwise the outer
					// message replaces the default text, so the default from the line above is
					// always overwritten.
					if (ex.InnerException != null && !string.IsNullOrEmpty(ex.InnerException.Message))
					{
						text = ex.InnerException.Message;
					}
					else
					{
						text = ex.Message;
					}
					Logger.Error(StringTable.TraceFailedPrefix() + value + StringTable.TraceFailedReasonSeparator() + text);
				}
			}
			return list;
		}

		private static List<DataRecord> TraceRays(PriceQuote ad, Curve2 ae, string af, double ah, int ai, ref Dictionary<AbstractTypeRule, object> aj)
		{
			// Parametric curves and a missing quote are logged and give an empty list rather than
			// an exception.
			if (ae is ParametricCurve)
			{
				Logger.Error(StringTable.UnsupportedCurveMessage());
				return new List<DataRecord>();
			}
			if (ad == null)
			{
				Logger.Error(StringTable.MissingQuoteMessage());
				return new List<DataRecord>();
			}
			// Only open curves need a fitted plane, because only they use its normal to orient
			// members.
			bool flag = GeometryExtensions3.IsClosedDynamic(ae, 1E-06);
			Pose pose = null;
			if (!flag)
			{
				pose = GeometryExtensions.FitPlaneDynamic(ae, 1E-06);
			}
			IAnalysisMetrics metrics;
			if (aj.ContainsKey(ad))
			{
				// The cached object is read with an as-cast; values stored here always come from
				// BuildSourceModel.
				metrics = aj[ad] as IAnalysisMetrics;
			}
			else
			{
				metrics = BuildSourceModel(ad);
				aj[ad] = metrics;
			}
			List<DataRecord> list = new List<DataRecord>();
			// Each expanded sub-curve is discretized with ah and ai, then split into line
			// segments; each segment yields one record with its own fresh fix-fix support.
			foreach (Curve2 current in GeometryExtensions3.ExpandInstrument(ae))
			{
				foreach (LineSegment current2 in GeometryExtensions3.ToPeriods(GeometryExtensions2.DiscretizeDynamic(current, ah, ai)))
				{
					if (flag)
					{
						list.Add(ModelFactory.CreateFrameMember(current2, metrics, ad.Amount, ModelFactory.CreateFixFixSupport(StringTable.FixFixSupportName()), FillKind.Solid, af));
					}
					else
					{
						// For open curves the member direction comes from the fitted plane's
						// normal, the quote's Amount and the segment's unit direction. The closed
						// branch above passes Amount itself.
						Vector3 direction = GeometryExtensions2.RotateAroundAxis(pose.Normal, ad.Amount, GeometryExtensions3.UnitEdgeVector(current2, 1E-06));
						list.Add(ModelFactory.CreateFrameMember(current2, metrics, direction, ModelFactory.CreateFixFixSupport(StringTable.FixFixSupportName()), FillKind.Solid, af));
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Picks the underlying model: an empty SummaryRecord when the unit is missing, a described
		/// SummaryRecord when the unit fails HasSingleEntry, and otherwise FindFirstMatch. Each
		/// result is wrapped by CreateSectionByKind with the quote's Source and Description.
		/// </summary>
		private static IAnalysisMetrics BuildSourceModel(PriceQuote ad)
		{
			Node unit = ad.Unit;
			IAnalysisBase model;
			if (unit == null)
			{
				Logger.Error(StringTable.MissingUnitMessage());
				model = new SummaryRecord();
			}
			else if (!HasSingleEntry(unit))
			{
				// A null unit description falls back to Text010 for both the warning and the
				// placeholder record.
				string text = unit.Description ?? StringTable.Text010();
				Logger.Warning(StringTable.InvalidUnitPrefix() + text + StringTable.InvalidUnitSuffix());
				model = new SummaryRecord
				{
					Description = text
				};
			}
			else
			{
				model = FindFirstMatch(unit);
			}
			return ModelFactory.CreateSectionByKind(ad.Source, model, ad.Description);
		}
		public static double GetSurfaceArea(this RecordCollection ad)
		{
			return Validate(ad, true, true, null, StringTable.Text010(), StringTable.AreaMethodName()) ? 0.0 : GeometryExtensions3.Area(GraphExtensions.ToSurface<Route, SampleBatch>(ad), 1E-06);
		}

		public static double GetVolume(this Link ad)
		{
			return Validate(ad, StringTable.Text010(), StringTable.AreaMethodName()) ? 0.0 : GeometryExtensions3.LoopArea(ad.Gauge, 1E-06);
		}

		public static double GetCylinderVolume(this ElementNode ad)
		{
			// Count times the area of a circle with diameter Opacity. For example, Opacity 2 and
			// CountItems 3 give 3 · 2 · 2 / 4 · π = 3π ≈ 9.42.
			return Validate((IDimensioned)ad, StringTable.Text010(), StringTable.AreaMethodName()) ? 0.0 : (CountItems(ad) * ad.Opacity * ad.Opacity / 4.0 * 3.1415926535897931);
		}

		/// <summary>
		/// Type checks run in a fixed order. Anything that is not an ElementNode, RecordCollection
		/// or Link falls through to region area, which requires the value to be castable to
		/// IPersistable.
		/// </summary>
		public static double ToDouble(this IFilled ad)
		{
			if (IsMissingAndReport(ad, StringTable.Text010(), nameof(ToDouble)))
			{
				return 0.0;
			}
			if (ad is ElementNode element)
			{
				return GetCylinderVolume(element);
			}
			if (ad is RecordCollection collection)
			{
				return GetSurfaceArea(collection);
			}
			if (ad is Link link)
			{
				return GetVolume(link);
			}
			return GetDefaultMeasure((IPersistable)ad);
		}

		private static double GetDefaultMeasure(this IPersistable ad)
		{
			return ShapeExtensions.ComputeRegionArea(ad);
		}

		/// <summary>
		/// Each row is a target axis dotted with the source axes, which gives rows (0,0,1), (1,0,0)
		/// and (0,1,0). A point (1,2,3) therefore maps to (3,1,2). A new matrix is built on each
		/// access.
		/// </summary>
		private static Matrix4x4 AxisSwapMatrix
		{
			get
			{
				Vector3 sourceX = Vector3.UnitX;
				Vector3 sourceY = Vector3.UnitY;
				Vector3 sourceZ = Vector3.UnitZ;
				Vector3 targetX = Vector3.UnitZ;
				Vector3 targetY = Vector3.UnitX;
				Vector3 targetZ = Vector3.UnitY;
				Matrix4x4 matrix = new Matrix4x4();
				matrix.Elements[0, 0] = GeometryExtensions3.Dot(targetX, sourceX);
				matrix.Elements[0, 1] = GeometryExtensions3.Dot(targetX, sourceY);
				matrix.Elements[0, 2] = GeometryExtensions3.Dot(targetX, sourceZ);
				matrix.Elements[1, 0] = GeometryExtensions3.Dot(targetY, sourceX);
				matrix.Elements[1, 1] = GeometryExtensions3.Dot(targetY, sourceY);
				matrix.Elements[1, 2] = GeometryExtensions3.Dot(targetY, sourceZ);
				matrix.Elements[2, 0] = GeometryExtensions3.Dot(targetZ, sourceX);
				matrix.Elements[2, 1] = GeometryExtensions3.Dot(targetZ, sourceY);
				matrix.Elements[2, 2] = GeometryExtensions3.Dot(targetZ, sourceZ);
				matrix.Elements[3, 3] = 1.0;
				return matrix;
			}
		}

		public static LineSegment GetEndpointPair(this DataRecord ad)
		{
			// The segment runs from the primary key's source point to the secondary key's source
			// point.
			if (!Validate(ad, StringTable.Text010(), StringTable.CachedString917()))
			{
				return new LineSegment
				{
					First = ad.PrimaryKey.Source,
					Second = ad.SecondaryKey.Source
				};
			}
			return null;
		}

		public static Frame2 GetRayBounds(this Route ad)
		{
			// The plane passes through the route's Source and is spanned by the target's X and Y
			// axes.
			return (!Validate(ad, StringTable.Text010(), StringTable.FrameMethodName())) ? GeometryFactory.PlaneFromPoints(ad.Source, ad.Target.AxisX, ad.Target.AxisY) : null;
		}

		public static IAnalysisBase ResolveFormatProvider(this CoreRole ad)
		{
			string text = StringTable.RoleCatalogName();
			string text2 = null;
			// Only Role1, Role2 and Role4 have catalog keys. Any other role is logged and yields
			// null, and so does a catalog item that is not an IAnalysisBase.
			switch (ad)
			{
			case CoreRole.Role1:
				text2 = StringTable.Role1Key();
				break;
			case CoreRole.Role2:
				text2 = StringTable.Role2Key();
				break;
			case CoreRole.Role4:
				text2 = StringTable.Role4Key();
				break;
			default:
				Logger.Warning(StringTable.UnsupportedRolePrefix() + ad.ToString());
				return null;
			}
			if (text2 != null)
			{
				return FileIndex.FindItem(text, text2, true, true) as IAnalysisBase;
			}
			return null;
		}

		public static Matrix4x4 GetTransform(this DataRecord ad)
		{
			if (Validate(ad, StringTable.Text010(), StringTable.TransformMethodName()))
			{
				return null;
			}
			// Subtracting the zero point turns the primary source point into the translation
			// vector.
			Vector3 translation = ad.PrimaryKey.Source - Vector3D.Zero;
			Vector3 unitX = Vector3.UnitX;
			Vector3 unitY = Vector3.UnitY;
			Vector3 unitZ = Vector3.UnitZ;
			Vector3 xAxis = ComputeSpanDifference(ad, true);
			Vector3 zAxis = ToAngle(ad);
			// The Y axis is Z cross X, which completes the frame from the span direction and the
			// angle vector. Each rotation entry is a world axis dotted with a frame axis, so the
			// frame axes form the matrix columns.
			Vector3 yAxis = GeometryExtensions3.Cross(zAxis, xAxis);
			Matrix4x4 rotation = new Matrix4x4();
			rotation.Elements[0, 0] = GeometryExtensions3.Dot(unitX, xAxis);
			rotation.Elements[0, 1] = GeometryExtensions3.Dot(unitX, yAxis);
			rotation.Elements[0, 2] = GeometryExtensions3.Dot(unitX, zAxis);
			rotation.Elements[1, 0] = GeometryExtensions3.Dot(unitY, xAxis);
			rotation.Elements[1, 1] = GeometryExtensions3.Dot(unitY, yAxis);
			rotation.Elements[1, 2] = GeometryExtensions3.Dot(unitY, zAxis);
			rotation.Elements[2, 0] = GeometryExtensions3.Dot(unitZ, xAxis);
			rotation.Elements[2, 1] = GeometryExtensions3.Dot(unitZ, yAxis);
			rotation.Elements[2, 2] = GeometryExtensions3.Dot(unitZ, zAxis);
			rotation.Elements[3, 3] = 1.0;
			// Matrix products are not commutative, so reordering translation, rotation and axis
			// swap changes the result.
			return GeometryFactory.TranslationMatrix(translation) * rotation * AxisSwapMatrix;
		}

		public static List<Curve2> GetSegments(this DataRecord ad, double ae = 1E-06)
		{
			if (Validate(ad, StringTable.Text010(), StringTable.SegmentsMethodName()))
			{
				return null;
			}
			// A schedule that is not a GreeksSnapshot gives an empty list; null comes only from
			// failed validation.
			GreeksSnapshot sd = ad.Schedule as GreeksSnapshot;
			return (sd == null) ? new List<Curve2>() : ShapeExtensions.SplitAtBoundary(sd.Market, GetEndpointPair(ad), ToAngle(ad), ae);
		}

		public static Frame2 GetSurfaceBounds(this DataRecord ad)
		{
			// Uses null checks instead of Validate, so a null record gives null rather than a
			// logged error.
			Vector3 xAxis = (ad != null) ? ComputeSpanDifference(ad, true) : null;
			Vector3 direction = (ad != null) ? ToAngle(ad) : null;
			Vector3 yAxis = ((object)direction != null) ? GeometryExtensions3.Cross(direction, xAxis) : null;
			return (xAxis != null && yAxis != null) ? GeometryFactory.PlaneFromPoints(ad.PrimaryKey.Source, xAxis, yAxis) : null;
		}

		public static EntryList BuildPolygon(this MarkerStyle ad)
		{
			if (Validate((IEdgeReference)ad, StringTable.Text010(), StringTable.BuildMethodName()))
			{
				return null;
			}
			// A polygon is one sample built from the marker's position node and Size.
			Sample sample = ShapeFactory.CreateSample(ad.Description, ShapeFactory.CreateNode((Element2)ad.Position), ad.Size);
			return ShapeFactory.CreateEntryList(ad.Description, new List<Sample> { sample });
		}

		private static Node ToNode(IAnalysisBase ad)
		{
			return (ad == null) ? null : ShapeFactory.CreateNode((Element2)ad);
		}

		public static Frame2 GetSourceBounds(this Catalog2 ad)
		{
			AxisSet axes = (ad != null) ? ToAxisSet(ad) : null;
			Vector3D origin;
			try
			{
				// Any exception while finding the nearest region point is swallowed. When axes
				// exist, the centroid of the region's points is used instead.
				origin = (ad != null) ? ShapeExtensions.NearestPointOfRegion((IPersistable)ad, 1E-06) : null;
			}
			catch
			{
				origin = null;
			}
			if (axes != null && origin == null)
			{
				Logger.Warning(StringTable.CentroidFallbackWarning());
				origin = GeometryExtensions3.PointCentroid(ShapeExtensions.CollectPointsOfRegion((IPersistable)ad, false));
			}
			return (axes != null) ? new Frame2(origin, axes.AxisX, axes.AxisY, axes.AxisZ) : null;
		}

		public static List<Frame2> GetAllBounds(this RecordCollection ad)
		{
			// Yields one frame per line batch; each frame's origin is the centroid of that batch's
			// vertices.
			return Validate(ad, true, true, null, StringTable.Text010(), StringTable.FrameMethodName()) ? null : ad.Lines.Select(batch => GetBoundsFor(batch, ad)).ToList();
		}

		public static Frame2 GetBoundsFor(this SampleBatch ad, RecordCollection ae)
		{
			AxisSet axes = (ad != null) ? ToAxisSet(ad, ae) : null;
			return (axes != null) ? new Frame2(GeometryExtensions3.PointCentroid(ad.Samples.Select(index => GetVertex(ae, index))), axes.AxisX, axes.AxisY, axes.AxisZ) : null;
		}

		public static EntryList BuildPolyhedron(this GroupRecord ad)
		{
			if (Validate((IEdgeReference)ad, StringTable.Text010(), StringTable.BuildMethodName()))
			{
				return null;
			}
			// Uniform items only trigger a warning; the polyhedron is still built.
			if (ad.Items.All(ScaleRecordMatches))
			{
				Logger.Warning(StringTable.UniformItemsWarning());
			}
			List<Sample> list = ad.Items.Select<ScaleRecord, Sample>(ScaleRecordToSample).ToList();
			return ShapeFactory.CreateEntryList(ad.Description, list);
		}

		public static EntryList BuildShape(this IEdgeReference ad)
		{
			if (Validate(ad, StringTable.Text010(), StringTable.BuildMethodName()))
			{
				return null;
			}
			// Node weights are scaled by the value total. If the thickness total is larger, a
			// remainder sample with no details fills the gap. For example, a total of 8, a
			// thickness of 10 and weights 0.25 and 0.75 give samples 2 and 6 plus a remainder of
			// 2.
			NodeSet nodes = DispatchToWeighted(ad, (ScalarFactors)null);
			double num = ConvertToDouble(ad);
			if (num == 0.0)
			{
				Logger.Warning(StringTable.ZeroValueWarning());
			}
			double num2 = GetThicknessDynamic(ad);
			if (num2 == 0.0)
			{
				Logger.Warning(StringTable.ZeroTotalWarning());
			}
			List<Sample> list = new List<Sample>();
			// Weights are indexed in step with Elements, so both need the same length.
			for (int i = 0; i < nodes.Elements.Count(); i++)
			{
				list.Add(new Sample
				{
					Details = nodes.Elements[i],
					Weight = num * nodes.Weights[i],
					Description = nodes.Elements[i].Description
				});
			}
			// Zero totals are only warned about above; when num is not less than num2, no
			// remainder sample is added.
			if (num < num2)
			{
				list.Add(new Sample
				{
					Details = null,
					Weight = num2 - num,
					Description = StringTable.RemainderName()
				});
				Logger.Info(StringTable.RemainderMessage());
			}
			return ShapeFactory.CreateEntryList(ad.Name, list);
		}

		public static EntryList ToBoundary(this IEdgeReference ad)
		{
			if (Validate(ad, StringTable.Text010(), nameof(ToBoundary)))
			{
				return null;
			}
			// The specific types are tested before the general BuildShape path, and each builder
			// validates the input again.
			if (ad is MarkerStyle marker)
			{
				return BuildPolygon(marker);
			}
			if (ad is GroupRecord group)
			{
				return BuildPolyhedron(group);
			}
			return BuildShape(ad);
		}
	}
}
