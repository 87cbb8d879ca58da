/*
 * Extension helpers that answer yes/no and lookup questions about Revit curves, parameters,
 * bounding boxes, elements and levels. The curve-loop overloads call the single-curve intersection
 * once per loop curve and join the results in order. IsElementInUse uses dynamic dispatch to
 * choose an IsInUse overload from the runtime type, and a private Element overload catches every
 * other type. The level searches for components, points and curves each reduce their input to one
 * elevation and pass it to the matching elevation overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Autodesk.Revit.DB;
using Diagnostics;
using Geometry;
using Mapping;
using Options;
using Resources;

namespace RevitExtensions;

public static partial class ElementExtensions
{
	/// <summary>
	/// Null inputs give null rather than an empty list. Hits from each loop curve are appended with
	/// no de-duplication, so one point can appear twice where two adjacent loop curves both report
	/// it.
	/// </summary>
	public static List<XYZ> IntersectionPoints(this Curve curve, CurveLoop loop)
	{
		if (curve == null || loop == null)
		{
			return null;
		}
		List<XYZ> list = new List<XYZ>();
		foreach (Curve loopCurve in loop)
		{
			List<XYZ> collection = IntersectCurves(curve, loopCurve);
			list.AddRange(collection);
		}
		return list;
	}

	public static List<UV> IntersectionUVs(this Curve curve, Curve other)
	{
		if (curve == null || other == null)
		{
			return null;
		}
		List<UV> list = new List<UV>();
		// The comparison result is ignored, and only the result array is read. The array stays
		// null when no intersection is reported, so an empty list is returned instead of looping
		// over null.
		curve.Intersect(other, out var resultArray);
		if (resultArray == null)
		{
			return list;
		}
		foreach (IntersectionResult item in resultArray)
		{
			UV uvPoint = item.UVPoint;
			list.Add(uvPoint);
		}
		return list;
	}

	public static List<UV> IntersectionUVs(this Curve curve, CurveLoop loop)
	{
		if (curve == null || loop == null)
		{
			return null;
		}
		List<UV> list = new List<UV>();
		foreach (Curve loopCurve in loop)
		{
			List<UV> collection = curve.IntersectionUVs(loopCurve);
			list.AddRange(collection);
		}
		return list;
	}

	public static bool HasTrackedCategory(this Element element)
	{
		// Categories are matched by integer id against DefaultCategories, so a null element or an
		// element without a category gives false.
		return element?.Category != null && DefaultCategories.Any((BuiltInCategory category) => element.Category.Id.IntegerValue == (int)category);
	}

	public static bool IsUnformattedGraphicsParameter(this Parameter parameter)
	{
		if (parameter == null || parameter.StorageType != StorageType.String)
		{
			return false;
		}
		// True only for string parameters in the Graphics group that hold a value but have no
		// formatted display string.
		return parameter.Definition.GetGroupTypeId() == GroupTypeId.Graphics && parameter.HasValue && parameter.AsValueString() == null;
	}

	public static bool IsTextParameter(this Parameter parameter)
	{
		if (parameter == null || parameter.StorageType != StorageType.String)
		{
			return false;
		}
		// A definition without a usable data type counts as text. One with a data type counts only
		// if it is the plain Text spec.
		ForgeTypeId typeId = GetNonEmptyDataType(parameter.Definition);
		if (typeId != null)
		{
			return typeId == SpecTypeId.String.Text;
		}
		return true;
	}

	public static bool HasViewNamed(this string name, Document document)
	{
		// All views are collected on every call, with no caching, and the name must match exactly,
		// including case.
		List<string> viewNames = (from Element ele in new FilteredElementCollector(document).OfClass(typeof(View))
			select ele.Name).ToList();
		return viewNames.Contains(name);
	}

	public static bool HasSheetNamed(this string sheetNumber, Document document)
	{
		// The string is compared with sheet numbers, not sheet names.
		List<string> sheetNumbers = (from ViewSheet ele in new FilteredElementCollector(document).OfClass(typeof(ViewSheet)).Cast<ViewSheet>()
			select ele.SheetNumber).ToList();
		return sheetNumbers.Contains(sheetNumber);
	}

	public static bool BoxesOverlap(this BoundingBoxXYZ box, BoundingBoxXYZ other, double tolerance = 1E-06)
	{
		if (box == null || other == null)
		{
			Logger.LogError(StringTable.Text1698());
			return false;
		}
		// Only translation transforms can be undone by adding the origin, so boxes with rotated
		// transforms are logged and rejected.
		if (!box.Transform.IsTranslation || !other.Transform.IsTranslation)
		{
			Logger.LogError(StringTable.Text1699());
			return false;
		}
		XYZ min = box.Min;
		XYZ max = box.Max;
		XYZ min2 = other.Min;
		XYZ max2 = other.Max;
		// Moves the corners into model coordinates. A box from (0,0,0) to (1,1,1) with origin
		// (10,0,0) spans X 10 to 11.
		if (!box.Transform.IsIdentity)
		{
			min += box.Transform.Origin;
			max += box.Transform.Origin;
		}
		if (!other.Transform.IsIdentity)
		{
			min2 += other.Transform.Origin;
			max2 += other.Transform.Origin;
		}
		// Each axis is a closed-interval test widened by the tolerance, so boxes that only touch
		// count as overlapping. With max.X = 1 and min2.X = 1.0000005, the default 1e-6 still
		// reports an overlap.
		if (min.X <= max2.X + tolerance && min2.X <= max.X + tolerance && min.Y <= max2.Y + tolerance && min2.Y <= max.Y + tolerance && min.Z <= max2.Z + tolerance)
		{
			return min2.Z <= max.Z + tolerance;
		}
		return false;
	}

	public static bool IsPointOnFace(this XYZ point, Face face, double tolerance)
	{
		// A null face, or a point that cannot be projected onto the face, yields false.
		IntersectionResult intersectionResult = face?.Project(point);
		if (intersectionResult != null)
		{
			return intersectionResult.Distance <= tolerance;
		}
		return false;
	}

	public static bool IsNotCheckedOut(this Element element)
	{
		if (element == null)
		{
			Logger.LogError(StringTable.Text1700());
			return false;
		}
		return GetCheckoutStatus(element) == CheckoutStatus.NotOwned;
	}

	public static bool IsOwnedByOtherUser(this Element element)
	{
		if (element == null)
		{
			Logger.LogError(StringTable.Text1701());
			return false;
		}
		return GetCheckoutStatus(element) == CheckoutStatus.OwnedByOtherUser;
	}

	public static bool IsOwnedByCurrentUser(this Element element)
	{
		if (element == null)
		{
			Logger.LogError(StringTable.Text1702());
			return false;
		}
		// Non-workshared documents return false without querying checkout status.
		if (!element.Document.IsWorkshared)
		{
			return false;
		}
		return GetCheckoutStatus(element) == CheckoutStatus.OwnedByCurrentUser;
	}

	public static bool IsOwnedByCurrentUser(this Element element, out string owner)
	{
		if (element == null)
		{
			Logger.LogError(StringTable.Text1702());
			owner = null;
			return false;
		}
		if (!element.Document.IsWorkshared)
		{
			owner = null;
			return false;
		}
		return GetCheckoutStatusWithOwner(element, out owner) == CheckoutStatus.OwnedByCurrentUser;
	}

	public static bool IsInPrimaryDesignOption(this Element element)
	{
		// An element outside any design option has a null DesignOption and counts as primary.
		return element.DesignOption?.IsPrimary ?? true;
	}

	public static bool IsGeometricallyEqual(this Curve curve, Curve other, ConfigRoot tolerances, bool allowReversed = false)
	{
		if (other == null || curve == null)
		{
			return false;
		}
		if (curve.IsBound != other.IsBound)
		{
			return false;
		}
		// Ratio is used here as an absolute length tolerance.
		if (Math.Abs(curve.ApproximateLength - other.ApproximateLength) > tolerances.Ratio)
		{
			return false;
		}
		IList<XYZ> points = curve.Tessellate();
		IList<XYZ> otherPoints = other.Tessellate();
		// Tessellations with different point counts count as unequal, even when the shapes lie
		// within tolerance.
		if (points.Count != otherPoints.Count)
		{
			return false;
		}
		for (int i = 0; i < points.Count; i++)
		{
			// Each index may match its forward counterpart or, when allowReversed is set, its
			// mirrored one. For A,B,C against C,B,A, index 0 fails A against C but passes A
			// against A.
			if (!points[i].IsAlmostEqualTo(otherPoints[i], tolerances.Ratio) && (!allowReversed || !points[i].IsAlmostEqualTo(otherPoints[otherPoints.Count - 1 - i], tolerances.Ratio)))
			{
				return false;
			}
		}
		return true;
	}

	public static bool IsGeometricallyEqual(this Plane plane, Plane other, ConfigRoot tolerances, bool ignoreOrientation = false)
	{
		// For unit normals, 1 - dot is 0 when they are parallel and 2 when they are opposite.
		// Taking the absolute value makes opposite normals give 0 as well.
		double dot = plane.Normal.DotProduct(other.Normal);
		if (ignoreOrientation)
		{
			dot = Math.Abs(dot);
		}
		if (1.0 - dot > tolerances.Scale)
		{
			return false;
		}
		((Surface)plane).Project(other.Origin, out _, out var dist);
		return dist <= tolerances.Ratio;
	}

	public static bool IsHighlyTransparent(this FamilyInstance instance)
	{
		Material material = instance == null ? null : GetLargestFaceMaterial(instance);
		return material?.IsHighlyTransparent() ?? false;
	}

	public static bool IsHighlyTransparent(this Material material)
	{
		// Transparency runs from 0 to 100, and anything at 50 or above counts as highly
		// transparent.
		return material != null && material.Transparency >= 50;
	}

	public static bool IsElementInUse(this Element element)
	{
		if (element == null)
		{
			return false;
		}
		// The runtime type picks the Family, ElementType or View overload, and a FamilySymbol
		// falls under the ElementType one. Any other element reaches the private overload and
		// counts as in use.
		return IsInUse((dynamic)element);
	}

	public static bool IsInUse(this Family family)
	{
		// A family counts as used when any element type carries its name as FamilyName, compared
		// as plain strings.
		return new FilteredElementCollector(family.Document).OfClass(typeof(ElementType)).Cast<ElementType>()
			.Count((ElementType ele) => ele.FamilyName == family.Name) != 0;
	}

	public static bool IsInUse(this ElementType elementType)
	{
		FilteredElementCollector filteredElementCollector = new FilteredElementCollector(elementType.Document);
		if (elementType is FamilySymbol)
		{
			// Family symbols count as used only when placed instances of them exist.
			return filteredElementCollector.WherePasses(new FamilyInstanceFilter(elementType.Document, elementType.Id)).Count() != 0;
		}
		Type type = GetMappedType(elementType);
		// Without a mapped instance class, every non-type element is scanned and its type id
		// compared.
		filteredElementCollector = ((type != null) ? filteredElementCollector.OfClass(type) : filteredElementCollector.WhereElementIsNotElementType());
		return filteredElementCollector.Where((Element ele) => ele.GetTypeId() == elementType.Id).Count() != 0;
	}

	public static bool IsInUse(this View view)
	{
		// Non-template views are always in use. A template is in use only when some view
		// references it.
		if (!view.IsTemplate)
		{
			return true;
		}
		return new FilteredElementCollector(view.Document).OfClass(typeof(View)).Cast<View>()
			.Count((View ele) => ele.ViewTemplateId == view.Id) != 0;
	}

	private static bool IsInUse(this Element element)
	{
		return true;
	}

	public static bool IsInVerticalPlane(this Curve curve, ConfigRoot tolerances)
	{
		// Lines always give false. Any other curve is wrapped in a one-curve loop to get its
		// plane. A normal nearly perpendicular to Z means the plane is vertical, for example an
		// arc in the XZ plane, whose normal Y gives a dot of 0.
		if (!(curve is Line))
		{
			CurveLoop curveLoop = CurveLoop.Create(new Curve[1] { curve });
			if (curveLoop.HasPlane())
			{
				Plane plane = curveLoop.GetPlane();
				if (Math.Abs(plane.Normal.DotProduct(XYZ.BasisZ)) < tolerances.Scale)
				{
					return true;
				}
			}
		}
		return false;
	}

	public static Level FindLevelAtOrAbove(this Document document, double elevation, ConfigRoot tolerances = null, bool useFallback = true)
	{
		tolerances = ModelExtensions.EnsureRoot(tolerances);
		double tolerance = tolerances.Ratio;
		List<Level> list = new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>().OrderBy((Level ele) => ele.Elevation)
			.ToList();
		if (list.Count == 0)
		{
			return null;
		}
		// In ascending order, this finds the lowest level at or above the elevation, with
		// tolerance below it allowed. With levels at 0, 10 and 20, an elevation of 9.99995 and a
		// tolerance of 1e-4, it picks the level at 10.
		Level level = list.FirstOrDefault((Level candidate) => candidate.Elevation >= elevation - tolerance);
		if (level == null && useFallback)
		{
			// When every level is below the elevation, the fallback returns the highest level.
			level = list[list.Count - 1];
		}
		return level;
	}

	public static Level FindLevelAtOrAbove(this Document document, Component component, ConfigRoot tolerances = null, bool useFallback = true)
	{
		BoundingBox bounds = GeometryExtensions3.DynamicBounds(component);
		if (bounds == null)
		{
			return null;
		}
		// The component is placed by the top of its bounds.
		return document.FindLevelAtOrAbove(ElementConverters.ConvertFromInternal(bounds.Max.Z, SpecTypeId.Length), tolerances, useFallback);
	}

	public static Level FindLevelAtOrBelow(this Document document, double elevation, ConfigRoot tolerances = null, bool useFallback = true)
	{
		tolerances = ModelExtensions.EnsureRoot(tolerances);
		double tolerance = tolerances.Ratio;
		List<Level> list = new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>().OrderByDescending((Level ele) => ele.Elevation)
			.ToList();
		if (list.Count == 0)
		{
			return null;
		}
		// In descending order, the first match is the highest level at or below the elevation plus
		// the tolerance.
		Level level = list.FirstOrDefault((Level candidate) => candidate.Elevation <= elevation + tolerance);
		if (level == null && useFallback)
		{
			// The last entry in descending order is the lowest level, so the fallback for points
			// below all levels returns the bottom level.
			level = list[list.Count - 1];
		}
		return level;
	}

	public static Level FindLevelAtOrBelow(this Document document, Component component, ConfigRoot tolerances = null, bool useFallback = true)
	{
		BoundingBox bounds = GeometryExtensions3.DynamicBounds(component);
		if (bounds == null)
		{
			return null;
		}
		// The component is placed by the bottom of its bounds.
		return document.FindLevelAtOrBelow(ElementConverters.ConvertFromInternal(bounds.Min.Z, SpecTypeId.Length), tolerances, useFallback);
	}

	public static Level FindLevelAtOrBelow(this Document document, XYZ point, ConfigRoot tolerances = null, bool useFallback = true)
	{
		if (point == null)
		{
			return null;
		}
		return document.FindLevelAtOrBelow(point.Z, tolerances, useFallback);
	}

	public static Level FindLevelAtOrBelow(this Document document, Curve curve, ConfigRoot tolerances = null, bool useFallback = true)
	{
		// Null or unbound curves return null.
		if (curve == null || !curve.IsBound)
		{
			return null;
		}
		// The lowest tessellated point gives the elevation, so a sloped curve takes the level
		// below its lower end.
		return document.FindLevelAtOrBelow(curve.Tessellate().Min((XYZ pnt) => pnt.Z), tolerances, useFallback);
	}
}
