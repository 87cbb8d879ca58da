/*
 * Turns source descriptions into Revit elements: MEP curves, family instances, filled regions,
 * element types, families, parameters, sheets, plan views and viewports. The Create methods branch
 * on the runtime type of the source's Style and of the target Revit type, and return null when the
 * input does not fit. Each Resolve method first looks in elementMap for an element already mapped
 * to the source's UniqueId and returns it if found. On a miss it calls EnsureRoot on the settings,
 * then finds or creates the element, applies the source's parameters and registers the result
 * under that UniqueId, so a repeated call returns the mapped element instead of creating another.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using App.Geometry;
using Geometry;
using Options;
using Geo.AngleUnits;
using Mapping;
using Model.Groups;
using Model.Ports;
using Text;
using LineSegment = Geometry.LineSegment;

namespace RevitExtensions
{
public static partial class ElementConverters
{
#region CreateMepCurve
    /// <summary>
    /// Builds a cable tray, conduit, pipe or duct along a LineSegment style, picking the Revit
    /// Create call by the runtime type of curveType. It returns null for null inputs, a style that
    /// is not a segment, no level found, a segment that ToCurve cannot convert, or a curve type
    /// that matches none of the four.
    /// </summary>
    private static Element CreateMepCurve(this StyleBinding source, MEPCurveType curveType, ConfigRoot settings)
    {
        if (curveType is null || source is null)
        {
            return default;
        }

        // Only this case is reported; null inputs return null without a report.
        if (source.Style is not LineSegment)
        {
            FamilyLoaderExtensions.ReportTypeIdMismatch(source, curveType);
            return default;
        }

        var document = curveType.Document;
        var mepCurve = source.Style as LineSegment;
        // A level is needed before any Create call because all four Revit calls take level.Id.
        var level = ElementExtensions.FindLevelAtOrBelow(document, mepCurve, settings, true);
        if (level is null)
        {
            return default;
        }

        var line = ToCurve(mepCurve);
        if (line is null)
        {
            return default;
        }

        // Index 0 is the curve's start and index 1 its end, so the element runs in the same
        // direction as the source segment.
        var startPoint = line.GetEndPoint(0);
        var endPoint = line.GetEndPoint(1);
        if (curveType is CableTrayType)
        {
            // CableTray.Create and Conduit.Create take both points before the level, while
            // Pipe.Create and Duct.Create below take a system type id first, then the type, level
            // and points.
            return CableTray.Create(document, curveType.Id, startPoint, endPoint, level.Id);
        }

        if (curveType is ConduitType)
        {
            return Conduit.Create(document, curveType.Id, startPoint, endPoint, level.Id);
        }

        if (curveType is PipeType)
        {
            // The first PipingSystemType the collector yields becomes the pipe's system, so which
            // one is used depends on the collector's order.
            var pipingSystemType =
                new FilteredElementCollector(document).OfClass(typeof(PipingSystemType)).OfType<PipingSystemType>().
                    FirstOrDefault();
            return Pipe.Create(document, pipingSystemType.Id, curveType.Id, level.Id, startPoint, endPoint);
        }

        if (!(curveType is DuctType))
        {
            return default;
        }

        var mechanicalSystemType =
            new FilteredElementCollector(document).OfClass(typeof(MechanicalSystemType)).
                OfType<MechanicalSystemType>().FirstOrDefault();
        return Duct.Create(document, mechanicalSystemType.Id, curveType.Id, level.Id, startPoint, endPoint);
    }
#endregion //CreateMepCurve


#region CreateFamilyInstance
    /// <summary>
    /// Adaptive symbols are checked first and need a ShapeGroup whose members are all Vector3D.
    /// Otherwise a Vector3D style places a point-based instance, rotated or moved by
    /// ToTransform(source.Shape), and a Curve2 style places a curve-based one. Both take the host
    /// element from ResolveElement. Any other style logs a warning and returns null.
    /// </summary>
    private static Element CreateFamilyInstance(this StyleBinding source, FamilySymbol symbol, ConfigRoot settings)
    {
        var document = symbol.Document;
        if (AdaptiveComponentInstanceUtils.IsAdaptiveFamilySymbol(symbol))
        {
            var points = (source.Style as ShapeGroup)?.Members;
            // All returns true for an empty Members list, so an empty group passes this check and
            // reaches CreateAdaptiveComponent with no points.
            if (points is null || !points.All(p => p is Vector3D))
            {
                Logger.LogWarning(string.Format(StringTable.InvalidAdaptivePointsFormat(), source.UniqueId));
                return default;
            }

            // Select keeps member order, so the first group member becomes the first XYZ in the
            // list passed to CreateAdaptiveComponent.
            var xyzs = points.Select(p => ToXyz((Vector3D)p)).ToList();
            return RevitHelpers2.CreateAdaptiveComponent(document, symbol, xyzs, settings);
        }

        if (source.Style is Vector3D)
        {
            return RevitHelpers2.PlaceFamilyInstance(document, symbol, ToXyz((Vector3D)source.Style), ToTransform(source.Shape),
                ElementExtensions.ResolveElement(source, document, settings, false), settings);
        }

        if (source.Style is Curve2)
        {
            return RevitHelpers2.PlaceFamilyInstance(document, symbol, EdgeToCurve((Curve2)source.Style),
                ElementExtensions.ResolveElement(source, document, settings, false), settings);
        }

        Logger.LogWarning(string.Format(StringTable.UnsupportedLocationFormat(), source.UniqueId));
        return default;
    }
#endregion //CreateFamilyInstance


#region PlaceTypeInView
    /// <summary>
    /// A null type is reported by the source's full name. FilledRegionType and FamilySymbol go to
    /// their own builders, and every other type goes to CreateUnsupportedInView, which returns
    /// null.
    /// </summary>
    private static Element PlaceTypeInView(this StyleInfo source, ElementType elementType, View view, ConfigRoot settings)
    {
        if (elementType is null)
        {
            FamilyLoaderExtensions.ReportTypeFullName(source);
            return default;
        }

        if (elementType is FilledRegionType filledRegionType)
        {
            return source.CreateFilledRegion(filledRegionType, view, settings);
        }

        if (elementType is FamilySymbol familySymbol)
        {
            return source.CreateFamilyInstanceInView(familySymbol, view, settings);
        }

        return source.CreateUnsupportedInView(elementType, view, settings);
    }
#endregion


#region CreateFilledRegion
    /// <summary>
    /// Accepts one ConstraintGroup or a NodeList made only of ConstraintGroups. ToEdges splits each
    /// group, and each edge becomes its own CurveLoop. For example, two groups giving three and one
    /// edges pass four loops to FilledRegion.Create.
    /// </summary>
    private static Element CreateFilledRegion(this StyleInfo source, FilledRegionType regionType, View view, ConfigRoot settings)
    {
        var regionLines = source.Style as Element2;
        var curves = new List<ConstraintGroup>();
        if (regionLines is ConstraintGroup group)
        {
            curves.Add(group);
        }
        else if (regionLines is NodeList nodeList)
        {
            // A single node of another type rejects the whole list rather than being skipped.
            if (nodeList.Nodes.Any(segment => segment is not ConstraintGroup))
            {
                FamilyLoaderExtensions.ReportUnexpectedType(source);
                return default;
            }

            curves = nodeList.Nodes.Cast<ConstraintGroup>().ToList();
        }
        else
        {
            FamilyLoaderExtensions.ReportUnexpectedType(source);
            return default;
        }

        var curveLoops = new List<CurveLoop>();
        foreach (var curve in curves)
        {
            foreach (var edge in GeometryExtensions3.ToEdges((Element2)curve))
            {
                curveLoops.Add(ToCurveLoop(edge));
            }
        }

        // An empty NodeList, or groups that give no edges, end here with null, so
        // FilledRegion.Create is never called with an empty loop list.
        if (curveLoops.Count == 0)
        {
            return default;
        }

        return FilledRegion.Create(view.Document, regionType.Id, view.Id, curveLoops);
    }
#endregion


#region CreateFamilyInstanceInView
    /// <summary>
    /// Does the same job as the non-adaptive branches of CreateFamilyInstance, but passes the view
    /// instead of a resolved host element. Curve2 is tested before Vector3D, and a null source, a
    /// null style or any other style type returns null.
    /// </summary>
    private static Element CreateFamilyInstanceInView(this StyleInfo source, FamilySymbol symbol, View view, ConfigRoot settings)
    {
        if (source?.Style is null)
        {
            return default;
        }

        if (source.Style is Curve2)
        {
            return RevitHelpers2.PlaceFamilyInstance(symbol.Document, symbol, EdgeToCurve((Curve2)source.Style), view, settings);
        }

        if (source.Style is Vector3D)
        {
            return RevitHelpers2.PlaceFamilyInstance(symbol.Document, symbol, ToXyz((Vector3D)source.Style),
                ToTransform(source.Shape), view, settings);
        }

        return default;
    }
#endregion


#region CreateUnsupportedInView
    /// <summary>
    /// Returns null for every input; none of its parameters are read.
    /// </summary>
    private static Element CreateUnsupportedInView(this StyleInfo source, ElementType elementType, View view, ConfigRoot settings) => default;
#endregion //CreateUnsupportedInView


#region CreateUnsupportedType
    /// <summary>
    /// Returns null for every input, like CreateUnsupportedInView.
    /// </summary>
    private static Element CreateUnsupportedType(this StyleBinding source, ElementType elementType, ConfigRoot settings) => default;
#endregion //CreateUnsupportedType


#region ResolveElementType
    /// <summary>
    /// On a map miss, searches for a type in the single category that ParseCategory reads from the
    /// source. When no type matches it returns null, and nothing is registered or changed.
    /// </summary>
    public static ElementType ResolveElementType(
        this TextValue source, Document document, ConfigRoot settings = default,
        Dictionary<Guid, List<long>> elementMap = null)
    {
        var type = ElementExtensions.GetSingleElementByGuid<ElementType>(elementMap, document, source.UniqueId);
        if (type is not null)
        {
            return type;
        }

        // EnsureRoot runs only after a map miss, so a mapped hit returns without touching
        // settings.
        settings = ModelExtensions.EnsureRoot(settings);
        type = ElementExtensions.FindTypeInCategories(source, document,
            new List<BuiltInCategory> { ElementExtensions.ParseCategory(source, true) }, settings);
        if (type is null)
        {
            return default;
        }

        PointTransforms.ApplyParameters(type, source, settings);
        PointTransforms.RegisterElement(elementMap, source, type);
        return type;
    }
#endregion


#region ResolveElementType
    /// <summary>
    /// Offset is read as the id of an existing element, and that element must be an ElementType.
    /// The two warnings separate an id that matches no element from an element that is not a type.
    /// The result is a duplicate named by Description, not the original type.
    /// </summary>
    public static ElementType ResolveElementType(
        this OffsetSettings source, Document document, ConfigRoot settings = default,
        Dictionary<Guid, List<long>> elementMap = null)
    {
        var type = ElementExtensions.GetSingleElementByGuid<ElementType>(elementMap, document, source.UniqueId);
        if (type is not null)
        {
            return type;
        }

        settings = ModelExtensions.EnsureRoot(settings);
        var element = document.GetElement(ToElementId(source.Offset));
        if (element is null)
        {
            Logger.LogWarning(string.Format(StringTable.ElementNotFoundFormat(), source.Offset));
            return default;
        }

        if (element is not ElementType elementType)
        {
            Logger.LogWarning(string.Format(StringTable.NotElementTypeFormat(), source.Offset));
            return default;
        }

        // The duplicate is registered below, so a later call with the same UniqueId returns this
        // copy instead of duplicating the type again.
        type = elementType.Duplicate(source.Description);
        PointTransforms.ApplyParameters(type, source, settings);
        PointTransforms.RegisterElement(elementMap, source, type);
        return type;
    }
#endregion


#region ResolveFamily
    /// <summary>
    /// Child values are resolved first, only for their effect on the document and elementMap; their
    /// return values are dropped. The family is then looked up by category and
    /// settings.DeviceState.
    /// </summary>
    public static Family ResolveFamily(
        this TextValueList source, Document document, ConfigRoot settings = default,
        Dictionary<Guid, List<long>> elementMap = null)
    {
        var family = ElementExtensions.GetSingleElementByGuid<Family>(elementMap, document, source.UniqueId);
        if (family is not null)
        {
            return family;
        }

        settings = ModelExtensions.EnsureRoot(settings);
        // A null or empty Values list skips straight to the family lookup.
        if (source.Values != null && !(source.Values.Count <= 0))
        {
            foreach (var value in source.Values)
            {
                value.ResolveElementType(document, settings, elementMap);
            }
        }

        var bics = ElementExtensions.GetCategories(source, true);
        family = ElementExtensions.FindFamily(source, document, bics, settings.DeviceState);
        // The report is made before the null check and is given the family even when the lookup
        // found nothing.
        FamilyLoaderExtensions.ReportMissingElement(family, source);
        if (family is null)
        {
            return default;
        }

        PointTransforms.ApplyParameters(family, source, settings);
        PointTransforms.RegisterElement(elementMap, source, family);
        return family;
    }
#endregion


#region ResolveParameter
    /// <summary>
    /// CreateParameter returns a definition, which is turned into a ParameterElement: a shared
    /// (external) definition by its GUID, an internal one by its element id. Any other definition
    /// leaves pElement null, and that null is still registered.
    /// </summary>
    public static ParameterElement ResolveParameter(
        this DocumentInfo source, Document document, ConfigRoot settings = default,
        Dictionary<Guid, List<long>> elementMap = null)
    {
        if (source is null)
        {
            return default;
        }

        var pElement = ElementExtensions.GetSingleElementByGuid<ParameterElement>(elementMap, document, source.UniqueId);
        if (pElement is not null)
        {
            return pElement;
        }

        settings = ModelExtensions.EnsureRoot(settings);
        var def = RevitHelpers2.CreateParameter(document, source.Description, source.Author, source.Name9, source.IsDraft,
            source.Tags10, source.IsArchived, source.Version);
        if (def is ExternalDefinition externalDefinition)
        {
            pElement = SharedParameterElement.Lookup(document, externalDefinition.GUID);
        }
        else if (def is InternalDefinition internalDefinition)
        {
            pElement = document.GetElement(internalDefinition.Id) as ParameterElement;
        }

        // Notes are not applied to the parameter; their presence only logs an info message.
        if (!string.IsNullOrEmpty(source.Notes))
        {
            Logger.LogInfo(StringTable.ParameterNotesMessage());
        }

        PointTransforms.RegisterElement(elementMap, source, pElement);
        return pElement;
    }
#endregion


#region ResolveSheet
    /// <summary>
    /// InvalidElementId creates the sheet without a title block. Text becomes the sheet name and
    /// Hint becomes the sheet number.
    /// </summary>
    public static ViewSheet ResolveSheet(
        this LabelInfo source, Document document, ConfigRoot settings = default, Dictionary<Guid, List<long>> elementMap = null)
    {
        if (source is null)
        {
            return default;
        }

        var viewSheet = ElementExtensions.GetSingleElementByGuid<ViewSheet>(elementMap, document, source.UniqueId);
        if (viewSheet is not null)
        {
            return viewSheet;
        }

        settings = ModelExtensions.EnsureRoot(settings);
        viewSheet = ViewSheet.Create(document, ElementId.InvalidElementId);
        viewSheet.Name = source.Text;
        viewSheet.SheetNumber = source.Hint;
        PointTransforms.ApplyParameters(viewSheet, source, settings);
        PointTransforms.RegisterElement(elementMap, source, viewSheet);
        return viewSheet;
    }
#endregion


#region ResolvePlanView
    /// <summary>
    /// Text names an existing level, Hint is the new view's name and an optional Footer names a
    /// view template. All names are matched exactly and case-sensitively. The plan is created as a
    /// coarse floor plan with no crop loop.
    /// </summary>
    public static ViewPlan ResolvePlanView(
        this ExtendedLabel source, Document document, ConfigRoot settings = default, Dictionary<Guid, List<long>> elementMap = null)
    {
        if (source is null || string.IsNullOrEmpty(source.Text) || string.IsNullOrEmpty(source.Hint))
        {
            return default;
        }

        var viewPlan = ElementExtensions.GetSingleElementByGuid<ViewPlan>(elementMap, document, source.UniqueId);
        if (viewPlan is not null)
        {
            return viewPlan;
        }

        settings = ModelExtensions.EnsureRoot(settings);
        var levels = new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>().ToList();
        if (levels == null || levels.Count < 1)
        {
            return default;
        }

        // If no level has this exact name, the method returns null and creates no view.
        var level = levels.Find(l => l.Name == source.Text);
        if (level is null)
        {
            return default;
        }

        var id = ElementId.InvalidElementId;
        if (!string.IsNullOrWhiteSpace(source.Footer))
        {
            var templates = new FilteredElementCollector(document).OfClass(typeof(ViewPlan)).Cast<ViewPlan>();
            var template = templates.FirstOrDefault(v => v.IsTemplate && v.Name == source.Footer);
            // A missing template is logged, but the plan is still created with InvalidElementId,
            // that is, without a template.
            if (template is null)
            {
                FamilyLoaderExtensions.LogDetailedItem(source);
            }
            else
            {
                id = template.Id;
            }
        }

        viewPlan = RevitHelpers2.CreateViewPlan(document, level, source.Hint, ViewFamily.FloorPlan, (CurveLoop)null, id,
            ViewDetailLevel.Coarse, false, false) as ViewPlan;
        PointTransforms.ApplyParameters(viewPlan, source, settings);
        PointTransforms.RegisterElement(elementMap, source, viewPlan);
        return viewPlan;
    }
#endregion


#region ResolveViewport
    /// <summary>
    /// Hint names the view to place and Text is the number of the sheet that gets it. The viewport
    /// is centred at ToXyz(Position) on that sheet.
    /// </summary>
    public static Viewport ResolveViewport(
        this PositionInfo source, Document document, ConfigRoot settings = default, Dictionary<Guid, List<long>> elementMap = null)
    {
        // This check comes before the map lookup, so a Position equal to its type's default
        // returns null even when a viewport is already mapped.
        if (source is null || source.Position == default)
        {
            return default;
        }

        var viewport = ElementExtensions.GetSingleElementByGuid<Viewport>(elementMap, document, source.UniqueId);
        if (viewport is not null)
        {
            return viewport;
        }

        settings = ModelExtensions.EnsureRoot(settings);
        if (string.IsNullOrEmpty(source.Hint))
        {
            return default;
        }

        if (string.IsNullOrEmpty(source.Text))
        {
            return default;
        }

        var views = new FilteredElementCollector(document).OfClass(typeof(View)).ToList().Cast<View>().ToList();
        // Templates are excluded, and when several views share the name, the first one the
        // collector yields is used.
        var view = views.FirstOrDefault(v => !v.IsTemplate && v.Name == source.Hint);
        if (view is null)
        {
            return default;
        }

        var viewSheets = new FilteredElementCollector(document).OfClass(typeof(ViewSheet)).ToList().Cast<ViewSheet>()
            .ToList();
        var viewSheet = viewSheets.FirstOrDefault(s => s.SheetNumber == source.Text);
        if (viewSheet is null)
        {
            return default;
        }

        viewport = Viewport.Create(document, viewSheet.Id, view.Id, ToXyz(source.Position));
        PointTransforms.ApplyParameters(viewport, source, settings);
        PointTransforms.RegisterElement(elementMap, source, viewport);
        return viewport;
    }
#endregion
}
}
