/*
 * Converts Revit elements (generic elements, plan views and viewports) into application records,
 * and creates Revit elements (assemblies, model and detail curves, direct shapes, and wall, family
 * or MEP instances) from application bindings. Each method checks its cache first and returns an
 * earlier result for the same id, otherwise builds the result and stores it back into the cache.
 * Conversions copy name, identity and parameters through PointTransforms helpers. Creations
 * validate the source geometry or element type, dispatch on the style or type kind, and exchange
 * parameters before caching. Missing options are replaced through ModelExtensions.EnsureRoot
 * before they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Autodesk.Revit.DB;
using App.Contracts3;
using Diagnostics;
using Geo.AngleUnits;
using Geometry;
using Mapping;
using Model.Ports;
using Options;
using Resources;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        #region Instant Conversions

        /// <summary>
        /// Builds a bare record holding only the element name, identity and parameters; a null
        /// element returns null before options or cache are touched, and the cache is keyed by
        /// element.Id itself rather than by GetIntegerId as in the converters below.
        /// </summary>
        private static EmptyRecord ConvertElement2(
            this Element element,
            ConfigRoot options = null,
            Dictionary<string, List<IEntity>> cache = null)
        {
            if (element == null) return null;
            options = ModelExtensions.EnsureRoot(options);

            // A hit returns the record built by an earlier call for the same id, so repeated
            // conversions share one instance.
            var record = ElementExtensions.GetSingleElementByKey<EmptyRecord>(cache, element.Id);
            if (record != null) return record;

            record = new EmptyRecord();

            record.Description = element.Name;

            PointTransforms.CopyElementIdentity(record, element);

            PointTransforms.ExchangeParameters(record, element, options.Templates);

            // Caching happens only after identity and parameters are filled, so later lookups get
            // the completed record.
            PointTransforms.CacheEntity(cache, element.Id, record);
            return record;
        }
        /// <summary>
        /// Builds a label from the view name and its generating level name, which is passed as null
        /// when the view has no level; the view type is converted through ConvertElementType with
        /// the same options and cache.
        /// </summary>
        public static ExtendedLabel ConvertViewPlan(
            this ViewPlan viewPlan,
            ConfigRoot options = null,
            Dictionary<string, List<IEntity>> cache = null)
        {
            options = ModelExtensions.EnsureRoot(options);

            var label = ElementExtensions.GetSingleElementByKey<ExtendedLabel>(cache, ElementExtensions.GetIntegerId(viewPlan.Id));
            if (label != null) return label;

            label = ObjectFactory.CreateLabel(viewPlan.Name, viewPlan.GenLevel?.Name);
            // The template lookup yields null when the result is not a View, and Footer is then
            // left unset.
            var template = viewPlan.Document.GetElement(viewPlan.ViewTemplateId) as View;
            if (template != null) label.Footer = template.Name;
            var type = viewPlan.Document.GetElement(viewPlan.GetTypeId()) as ElementType;
            if (type != null) label.Caption = ConvertElementType(type, options, cache);

            label.Description = viewPlan.Name;

            PointTransforms.CopyElementIdentity(label, viewPlan);

            PointTransforms.ExchangeParameters(label, viewPlan, options.Templates);

            PointTransforms.CopyIdentityAndParameters(label, viewPlan, options.Templates);

            PointTransforms.CacheEntity(cache, viewPlan.Id, label);
            return label;
        }
        /// <summary>
        /// Builds a position record from the viewport box centre plus its detail and sheet numbers
        /// read from built-in parameters, then attaches the converted viewport type as its caption.
        /// </summary>
        public static PositionInfo ConvertViewport(
            this Viewport viewport,
            ConfigRoot options = null,
            Dictionary<string, List<IEntity>> cache = null)
        {
            options = ModelExtensions.EnsureRoot(options);

            var info = ElementExtensions.GetSingleElementByKey<PositionInfo>(cache, ElementExtensions.GetIntegerId(viewport.Id));
            if (info != null) return info;
            var center = XyzToPointData(viewport.GetBoxCenter());
            var detailNumber = viewport.get_Parameter(BuiltInParameter.VIEWPORT_DETAIL_NUMBER).AsString();
            var sheetNumber = viewport.get_Parameter(BuiltInParameter.VIEWPORT_SHEET_NUMBER).AsString();
            // Sheet number is passed before detail number.
            info = ObjectFactory.CreateBinding(sheetNumber, detailNumber, center);
            var type = viewport.Document.GetElement(viewport.GetTypeId()) as ElementType;
            if (type != null) info.Caption = ConvertElementType(type, options, cache);

            info.Description = viewport.Name;

            PointTransforms.CopyElementIdentity(info, viewport);

            PointTransforms.ExchangeParameters(info, viewport, options.Templates);

            PointTransforms.CopyIdentityAndParameters(info, viewport, options.Templates);

            PointTransforms.CacheEntity(cache, viewport.Id, info);
            return info;
        }

        #endregion

        // to revit element instances

        public static AssemblyInstance CreateAssemblyInstance(
            this GroupList groupList,
            Document document,
            ConfigRoot options = null,
            Dictionary<Guid, List<long>> cache = null)
        {
            // A null list or null Groups returns null without consulting the cache.
            if (groupList?.Groups == null) return null;
            var assembly = ElementExtensions.GetSingleElementByGuid<AssemblyInstance>(cache, document, groupList.UniqueId);
            if (assembly != null) return assembly;
            // Nested groups are flattened; each entity is mapped to its source element id and only
            // ids passing the validity check are kept.
            var entities = ElementExtensions.FlattenGroups(groupList);
            var ids = entities.Select(DelegateCache.Instance.SourceElementIdOf).Where(DelegateCache.Instance.IsElementIdValid2).ToList();
            // With no usable id, an error naming the unique id is logged and no assembly is
            // created.
            if (ids.Count == 0)
            {
                Logger.RecordError(string.Format(StringTable.Ng(), groupList.UniqueId));
                return null;
            }

            // A partial match still produces an assembly: for example 5 entities with 3 valid ids
            // log this warning and the assembly holds those 3 elements.
            if (ids.Count != entities.Count)
                Logger.RecordWarning(string.Format(StringTable.NH(), groupList.UniqueId));

            // The category of the element behind the first id is passed as the assembly's naming
            // category.
            assembly = AssemblyInstance.Create(document, ids, document.GetElement(ids[0]).Category.Id);
            PointTransforms.CacheEntity(cache, groupList, assembly);
            return assembly;
        }

        /// <summary>
        /// Creates a model curve from a binding whose style is a Curve2; after the cache check the
        /// steps are conversion, a tolerance check against options.Ratio, rejection of closed
        /// splines, creation, then optional line style.
        /// </summary>
        public static CurveElement CreateCurveElement(
            this StyleBinding binding,
            Document document,
            ConfigRoot options = null,
            Dictionary<Guid, List<long>> cache = null)
        {
            var curveElement = ElementExtensions.GetSingleElementByGuid<CurveElement>(cache, document, binding.UniqueId);
            if (curveElement != null) return curveElement;
            options = ModelExtensions.EnsureRoot(options);

            // Get the curve
            if (!(binding.Style is Curve2 curve)) return null;
            var revitCurve = EdgeToCurve(curve);
            if (revitCurve == null) return null;

            // Check the curve against the tolerance
            if (!GeometryExtensions3.IsValidDynamic(curve, options.Ratio))
            {
                // Curves failing the tolerance check are reported and no element is created.
                FamilyLoaderExtensions.ReportNamedGuard(binding);
                return null;
            }

            // Check splines against the tolerance
            if (revitCurve is NurbSpline || revitCurve is HermiteSpline)
            {
                // Only NurbSpline or HermiteSpline results reach this check; a loop judged closed
                // under the ratio is reported as a notice and skipped.
                if (GeometryExtensions3.IsClosedLoop(curve, options.Ratio))
                {
                    FamilyLoaderExtensions.ReportNamedNotice(binding);
                    return null;
                }
            }

            // Create a curve element
            curveElement = RevitHelpers2.CreateModelCurve(document, revitCurve);

            // Set line style
            if (binding.Caption != null)
            {
                var styleName = binding.Caption.Description;
                if (!string.IsNullOrEmpty(styleName))
                {
                    // The style is the first GraphicsStyle whose name equals the caption
                    // description exactly; when none matches, the curve keeps the style it was
                    // created with.
                    var style = new FilteredElementCollector(document).OfClass(typeof(GraphicsStyle)).ToList()
                        .Find(element => element.Name == styleName);
                    if (style != null) curveElement.LineStyle = style;
                }
            }

            PointTransforms.CacheEntity(cache, binding, curveElement);
            return curveElement;
        }

        /// <summary>
        /// Creates a detail curve instead of a model curve, so it needs a view found by
        /// FindMatchingView; validity is checked by dynamic dispatch on the curve's runtime type
        /// without a tolerance, and there is no spline check.
        /// </summary>
        public static CurveElement CreateCurveElement(
            this StyleInfo style,
            Document document,
            ConfigRoot options = null,
            Dictionary<Guid, List<long>> cache = null)
        {
            var curveElement = ElementExtensions.GetSingleElementByGuid<CurveElement>(cache, document, style.UniqueId);
            if (curveElement != null) return curveElement;
            options = ModelExtensions.EnsureRoot(options);

            // Get the curve
            if (!(style.Style is Curve2 curve)) return null;
            var revitCurve = EdgeToCurve(curve);
            if (revitCurve == null) return null;

            // Check the curve is valid
            if (!GeometryExtensions3.IsValid((dynamic)curve))
                return null;

            // Get the views
            var view = ElementExtensions.FindMatchingView(style, document);
            if (view == null) return null;

            // Create detail curve
            curveElement = document.Create.NewDetailCurve(view, revitCurve);
            // A null result from NewDetailCurve stops the method before the line style is set or
            // anything is cached.
            if (curveElement == null) return null;

            // Set line style
            if (style.Caption != null)
            {
                var styleName = style.Caption.Description;
                if (!string.IsNullOrEmpty(styleName))
                {
                    var lineStyle = new FilteredElementCollector(document).OfClass(typeof(GraphicsStyle)).ToList()
                        .Find(element => element.Name == styleName);
                    if (lineStyle != null) curveElement.LineStyle = lineStyle;
                }
            }

            PointTransforms.CacheEntity(cache, style, curveElement);
            return curveElement;
        }

        /// <summary>
        /// Requires a caption; Element2 or Element3 styles become a DirectShape holding one solid,
        /// any other style is placed as an instance of the resolved element type.
        /// </summary>
        public static Element CreateElement(
            this StyleBinding binding,
            Document document,
            ConfigRoot options = null,
            Dictionary<Guid, List<long>> cache = null)
        {
            if (binding == null || document == null) return null;
            var element = ElementExtensions.GetSingleElementByGuid<Element>(cache, document, binding.UniqueId);
            if (element != null) return element;
            if (binding.Caption == null)
            {
                FamilyLoaderExtensions.LogJunctionMessage(binding);
                return null;
            }

            options = ModelExtensions.EnsureRoot(options);
            // The category id parsed here is used only by the DirectShape branch.
            var category = ElementExtensions.ParseCategory((ISpan)binding, true);

            if (binding.Style is Element2 || binding.Style is Element3)
            {
                // The dynamic cast lets the runtime pick the ToSolidFromSurface overload that
                // matches the concrete style type.
                Solid solid = ToSolidFromSurface((dynamic)binding.Style);
                if (solid == null)
                {
                    FamilyLoaderExtensions.LogItemNameMessage(binding);
                    return null;
                }
                var shape = DirectShape.CreateElement(document, new ElementId(category));
                shape.AppendShape(new List<GeometryObject> {solid});
                element = shape;
            }
            else
            {
                var type = ElementExtensions.FindElementType((ISpan)binding, document, options);
                element = PlaceInstance(binding, type, options);
            }

            if (element == null) return null;
            // Parameters are written only after an element exists and before it is cached.
            PointTransforms.ExchangeParameters(element, binding, options);
            PointTransforms.CacheEntity(cache, binding, element);
            return element;
        }

        /// <summary>
        /// Rejects a null style, a blank Name10 or a null document; the element is placed in the
        /// view found by FindMatchingView, and without one nothing is created.
        /// </summary>
        public static Element CreateElement(
            this StyleInfo style,
            Document document,
            ConfigRoot options = null,
            Dictionary<Guid, List<long>> cache = null)
        {
            if (!(style != null && !string.IsNullOrWhiteSpace(style.Name10)) || document == null) return null;
            var element = ElementExtensions.GetSingleElementByGuid<Element>(cache, document, style.UniqueId);
            if (element != null) return element;
            if (style.Caption == null)
            {
                FamilyLoaderExtensions.LogJunctionMessage(style);
                return null;
            }

            options = ModelExtensions.EnsureRoot(options);
            var view = ElementExtensions.FindMatchingView(style, document);
            if (view == null) return null;

            var type = ElementExtensions.FindElementType((ISpan)style, document, options);

            // A null type is handed on unchanged to PlaceTypeInView.
            element = PlaceTypeInView(style, type, view, options);
            if (element == null) return null;
            PointTransforms.ExchangeParameters(element, style, options);
            PointTransforms.CacheEntity(cache, style, element);
            return element;
        }

        /// <summary>
        /// Chooses a creator by the runtime class of the type: walls, family symbols and MEP curve
        /// types have their own methods, and every other type goes to CreateUnsupportedType; a null
        /// type is reported and yields null.
        /// </summary>
        private static Element PlaceInstance(
            this StyleBinding binding,
            ElementType type,
            ConfigRoot options)
        {
            if (type == null)
            {
                FamilyLoaderExtensions.ReportTypeFullName(binding);
                return null;
            }

            Element element;
            if (type is WallType wallType)
                element = CreateWall(binding, wallType, options);
            else if (type is FamilySymbol symbol)
                element = CreateFamilyInstance(binding, symbol, options);
            else if (type is MEPCurveType curveType)
                element = CreateMepCurve(binding, curveType, options);
            else
                element = CreateUnsupportedType(binding, type, options);
            return element;
        }

        /// <summary>
        /// Builds a wall along the binding's curve; a non-Curve2 style is reported as a type
        /// mismatch.
        /// </summary>
        private static Element CreateWall(
            this StyleBinding binding,
            WallType wallType,
            ConfigRoot options)
        {
            if (wallType == null || binding == null) return null;
            if (!(binding.Style is Curve2 curve))
            {
                FamilyLoaderExtensions.ReportTypeIdMismatch(binding, wallType);
                return null;
            }

            var document = wallType.Document;
            // The wall is hosted on the level found at or below the curve; when none is found the
            // method returns null without a report.
            var level = ElementExtensions.FindLevelAtOrBelow(document, (Component)curve, options, true);
            if (level == null) return null;
            var revitCurve = EdgeToCurve(curve);
            // The final argument is Wall.Create's structural flag, so the wall is created as
            // non-structural.
            return Wall.Create(document, revitCurve, level.Id, false);
        }
    }
}
