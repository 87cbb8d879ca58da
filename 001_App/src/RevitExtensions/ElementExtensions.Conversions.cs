using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using App.Contracts3;
using App.Geometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Structure.StructuralSections;
using ChartModel;
using ChartSvgExport;
using Diagnostics;
using Geometry;
using Model;
using Options;
using Shared.Codes;
using LineSegment = Geometry.LineSegment; // the host stand-in has a LineSegment too
namespace RevitExtensions
{
	public static partial class ElementExtensions
	{
		public static TripleHolder<XYZ, XYZ, double> GetClosestPointsBetweenFaces(this Face face, Face other, XYZ start, double tolerance = .001)
		{
			double change;
			XYZ point = start;
			Face current = other;
			double distance = 0;
			XYZ pointOnFace = point;
			XYZ pointOnOther = point;
			do
			{
				ValueTuple<double, XYZ> nearest = GetNearestPointOnFace(current, point, tolerance);
				if((object)nearest.Item2 == null) return new TripleHolder<XYZ, XYZ, double> { Third = double.NaN };
				point = nearest.Item2;
				if(current == face)
				{
					current = other;
					pointOnFace = point;
				}
				else
				{
					current = face;
					pointOnOther = point;
				}
				change = Math.Abs(nearest.Item1 - distance);
				distance = nearest.Item1;
			}while(change > tolerance);
			return new TripleHolder<XYZ, XYZ, double> { First = pointOnFace, Second = pointOnOther, Third = distance };
		}
		private static ValueTuple<double, XYZ> GetNearestPointOnFace(this Face face, XYZ point, double tolerance)
		{
			IntersectionResult projection = null;
			try
			{
				projection = face.Project(point);
			}
			catch(Exception)
			{
			}
			if(projection != null) return new ValueTuple<double, XYZ>(projection.Distance, projection.XYZPoint);
			ValueTuple<double, XYZ> nearest = new ValueTuple<double, XYZ>(double.MaxValue, null);
			IEnumerable<Curve> edges = face.GetEdgesAsCurveLoops().SelectMany(loop => loop);
			foreach(Curve edge in edges)
			{
				projection = null;
				try
				{
					projection = edge.Project(point);
				}
				catch(Exception)
				{
				}
				if(projection == null)
				{
					continue;
				}
				if(projection.Distance < nearest.Item1) nearest = new ValueTuple<double, XYZ>(projection.Distance, projection.XYZPoint);
				if(nearest.Item1 <= tolerance)
				{
					break;
				}
			}
			return nearest;
		}
		public static string FormatIdLabel(this ElementId id, Element document = null)
		{
			if(id == null) return null;
			string label = id.ToString();
			if(document != null)
			{
				label += string.Format(CultureInfo.InvariantCulture,"|[DocId_{0}]",document.Id);
			}
			return label;
		}
		public static string FormatIdLabel(this ElementId id, string documentHash = null)
		{
			if(id == null) return null;
			string label = id.ToString();
			if(documentHash != null)
			{
				label += string.Format(CultureInfo.InvariantCulture,"|[DocHash_{0}]",documentHash);
			}
			return label;
		}
		public static StructuralSectionShape ParseSectionShape(this string text)
		{
			foreach(var entry in SectionShapeNames)
			{
				if(entry.Value.Any(suffix => text.EndsWith(suffix))) return entry.Key;
			}
			return default(StructuralSectionShape);
		}
		public static Curve[] ToCurveArray(this CurveLoop loop)
		{
			Curve[] curves = new Curve[loop.NumberOfCurves()];
			int index = 0;
			foreach(Curve curve in loop)
			{
				curves[index] = curve;
				index++;
			}
			return curves;
		}
		public static ConnectorProfileType GetConnectorProfileType(this FamilySymbol symbol, ConfigRoot config = null)
		{
			if(symbol == null)
			{
				Logger.Error("Family symbol is null.");
				return (ConnectorProfileType)(-1);
			}
			Document document = symbol.Document;
			Document familyDocument = document.EditFamily(symbol.Family);
			ConnectorProfileType? shape = new FilteredElementCollector(familyDocument).OfClass(typeof(ConnectorElement)).Cast<ConnectorElement>().FirstOrDefault(c => c.IsPrimary)?.Shape;
			familyDocument.Close(false);
			if(!shape.HasValue)
			{
				Logger.Warning(string.Format(CultureInfo.InvariantCulture,"No connector is found in family symbol '{0}'.",symbol.Id));
				return (ConnectorProfileType)(-1);
			}
			return shape.Value;
		}
		public static double GetInternalUnitScale(this ForgeTypeId spec)
		{
			if(spec == null || !UnitUtils.IsMeasurableSpec(spec)) return 1;
			string key = spec.TypeId;
			if(!ValueCache.ContainsKey(key)) ValueCache.Add(key, UnitUtils.ConvertFromInternalUnits(1,GetDefaultUnit(spec)));
			return 1 / ValueCache[key];
		}
		private static bool IsPointInLinkedSpace(this XYZ point, Space space)
		{
			Transform transform = space.Document.IsLinked ? DocumentTransforms[space.Document] : Transform.Identity;
			if(!transform.IsIdentity) point = transform.Inverse.OfPoint(point);
			return space.IsPointInSpace(point);
		}
		public static string GetSpecTypeName(this ForgeTypeId spec)
		{
			if(UnitIdsByName == null) LoadSpecTypeIds();
			if(UnitIdsByName.ContainsValue(spec)) return UnitIdsByName.FirstOrDefault(d => d.Value == spec).Key;
			return string.Empty;
		}
		public static string GetSpecTypeName(this Parameter parameter)
		{
			return parameter.StorageType == StorageType.Double ? GetSpecTypeName(parameter.Definition.GetDataType()) : string.Empty;
		}
		public static StructuralMaterialType ParseMaterialType(this string text)
		{
			if(string.IsNullOrEmpty(text)) return StructuralMaterialType.Undefined;
			StructuralMaterialType parsed;
			if(Enum.TryParse(text, out parsed)) return parsed;
			string normalized = text.ToLower().Trim();
			switch(normalized)
			{
				case "aluminum":
					return StructuralMaterialType.Aluminum;
				case "concrete":
					return StructuralMaterialType.Concrete;
				case "steel":
				case "metal":
					return StructuralMaterialType.Steel;
				case "wood":
					return StructuralMaterialType.Wood;
				default:
					return StructuralMaterialType.Undefined;
			}
		}
		public static string ToFormattedId(this ElementId id)
		{
			return string.Format(CultureInfo.InvariantCulture,"[ElemId_{0}]",GetIntegerId(id));
		}
		public static Element GetSymbol(this GeometryInstance instance)
		{
			if(instance == null) return null;
			return instance.Symbol;
		}
		public static IEnumerable<WorksetId> GetUserWorksetIds(this Document document)
		{
			if(document == null) return null;
			return new FilteredWorksetCollector(document).WherePasses(new WorksetKindFilter(WorksetKind.UserWorkset, true)).ToWorksetIds();
		}
		public static IEnumerable<ElementId> GetTaggedElementIds(this Element element)
		{
			if(element == null) return null;
			if(!(element is RoomTag) && !(element is AreaTag)) return Enumerable.Empty<ElementId>();
			return GetTaggedElementIds((dynamic)element);
		}
		private static IEnumerable<ElementId> GetTaggedElementIds(RoomTag tag)
		{
			return new List<ElementId> { tag.Room?.Id };
		}
		private static IEnumerable<ElementId> GetTaggedElementIds(AreaTag tag)
		{
			return new List<ElementId> { tag.Area?.Id };
		}

		public static IEnumerable<Type> GetImplicitConversionTargets(this Type type)
		{
			if(TypeRelations.ContainsKey(type)) return TypeRelations[type];
			Type enumerableType = typeof(IEnumerable<>).MakeGenericType(type);
			HashSet<Type> targets = new HashSet<Type>(GetDescriptorMethodCache().Where(m => m.Key.Item1 == enumerableType && m.Key.Item2 != type).Select(kvp => kvp.Key.Item2));
			TypeRelations.Add(type, targets);
			return targets;
		}
		public static TripleHolder<XYZ, XYZ, double> GetClosestPointsBetweenCurves(this Curve curve, Curve other)
		{
			LineSegment firstLine = ElementConverters.ToCurveData(curve) as LineSegment;
			LineSegment secondLine = ElementConverters.ToCurveData(other) as LineSegment;
			if(firstLine != null && secondLine != null && GeometryExtensions3.CompareDirection(firstLine, secondLine, 1e-06) == 1)
			{
				PairHolder<Vector3D, Vector3D> points = GeometryExtensions.ClosestPoints(firstLine, secondLine, 1e-06);
				XYZ firstPoint = ElementConverters.ToXyz(points.First);
				XYZ secondPoint = ElementConverters.ToXyz(points.Second);
				return new TripleHolder<XYZ, XYZ, double> { First = firstPoint, Second = secondPoint, Third = firstPoint.DistanceTo(secondPoint) };
			}
			IList<ClosestPointsPairBetweenTwoCurves> pairs = new List<ClosestPointsPairBetweenTwoCurves>();
            try
            {
                curve.ComputeClosestPoints(other, true, true, false, out pairs);
            }
            catch
            {
                return null;
            }
			ClosestPointsPairBetweenTwoCurves pair = pairs.FirstOrDefault();
			if (pair == null) return null;
			return new TripleHolder<XYZ, XYZ, double> { First = pair.XYZPointOnFirstCurve, Second = pair.XYZPointOnSecondCurve, Third = pair.Distance };
		}

		public static Space FindContainingSpace(this Element element, IEnumerable<Space> spaces, bool flag = false)
		{
			if(element == null) return null;
			Space space = element as Space;
			if(space != null) return space;
			FamilyInstance instance = element as FamilyInstance;
			if(instance != null && instance.Space != null) return instance.Space;
			if(spaces == null)
			{
				Document document = element.Document;
				spaces = new FilteredElementCollector(document).OfClass(typeof(SpatialElement)).OfType<Space>().ToList();
			}
			DocumentTransforms = spaces.GroupBy(s => s.Document).Where(grp => grp.Key.IsLinked).ToDictionary(grp => grp.Key,grp => ((Instance)FindLinkInstanceOfActiveDocument(grp.Key)).GetTotalTransform());
			XYZ point = GetCenterPoint(element, flag);
			if(point == null) return null;
			Transform transform = element.Document.IsLinked ? ((Instance)FindLinkInstanceOfActiveDocument(element.Document)).GetTotalTransform() : Transform.Identity;
			if(!transform.IsIdentity) point = transform.OfPoint(point);
			foreach(Space candidate in spaces)
			{
				if(IsPointInLinkedSpace(point, candidate)) return candidate;
			}
			return null;
		}

		public static List<SeriesCollection> ToColoredMeshes(this Element element, Autodesk.Revit.DB.Options options, ConfigRoot config = null)
		{
			if(element == null) return null;
			List<SeriesCollection> result = new List<SeriesCollection>();
			foreach(Face face in GetFaces(element, options, config))
			{
				SeriesCollection series = SvgHelpers.ToChartModel(ElementConverters.ToMeshData(face.Triangulate(GetDetailLevelScale(options.DetailLevel))));
				System.Drawing.Color color = GetFaceColor(face, element.Document);
				foreach(PointStyle point in series.Points)
				{
					point.PointColor = color;
				}
				result.Add(series);
			}
			foreach(Curve curve in GetGeometryCurves(element, options, config, false))
			{
				SeriesCollection series = SvgHelpers.ToChartModel(ElementConverters.CurveToMeshData(curve));
				System.Drawing.Color color = GetCurveColor(curve, element.Document);
				foreach(PointStyle point in series.Points)
				{
					point.PointColor = color;
				}
				result.Add(series);
			}
			result.AddRange(GetElementGeometry(element, options, config).Where(go => go is Mesh).Cast<Mesh>().Select(mesh => SvgHelpers.ToChartModel(ElementConverters.ToMeshData(mesh))));
			return result;
		}

    
	}
}
