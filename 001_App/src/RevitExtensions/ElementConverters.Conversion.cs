/*
 * Converts Revit elements (family instances, assemblies, filled regions, families, curves, types,
 * styles, parameters and sheets) into the application's model entities, and builds a Revit wall
 * from a payment record in the other direction. Most Convert methods run the same steps: normalize
 * the options, look up the element id in the shared cache and return any hit, build the entity,
 * then copy identity, parameters and extended data and register the result under the same id.
 * Nested conversions of element types and graphics styles receive the same options and cache, so a
 * type reached from many elements can come back from the cache on later calls. CreateWall uses a
 * Guid-keyed mapping to Revit element ids instead. ConvertParameter uses neither cache nor options
 * and renames parameters through a record list.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using Resources;
using Diagnostics;
using App.Geometry;
using Geometry;
using Options;
using App.Contracts3;
using Model.Groups;
using Model.Ports;
using Text;
using Model;
using Mapping;
using Geo.AngleUnits;

namespace RevitExtensions
{
    /// <summary>
    /// Revit相关拓展方法类型
    /// </summary>
    public static partial class ElementConverters
    {
        /// <summary>
        /// Returns an existing wall found through the mapping by the source's UniqueId before
        /// creating anything. A new wall needs four things to resolve: the issuer must be a
        /// ConstraintGroup, and a wall type, a bounding box and a base level must all be found. Any
        /// miss returns null, and this happens before Wall.Create, so nothing is added to the
        /// document.
        /// </summary>
        public static Wall CreateWall(this PaymentRecord source, Document document, ConfigRoot options = null, Dictionary<Guid, List<long>> mapping = null)
        {
            if (source is null || source.Issuer is null || document is null) return null;
            Wall wall = ElementExtensions.GetSingleElementByGuid<Wall>(mapping, document, source.UniqueId);
            if (wall is not null) return wall;

            if (source.Issuer is not ConstraintGroup profile) { Logger.Error(StringTable.InvalidWallProfileText()); return null; }
            options = ModelExtensions.EnsureRoot(options);

            WallType wallType = ElementExtensions.FindWallType(source, document, options);
            if (wallType is null) { FamilyLoaderExtensions.ReportTypeFullName(source); return null; }

            BoundingBox bounds = GeometryExtensions3.DynamicBounds(source.Issuer);
            if (bounds is null) return null;
            // The bounding box Z extents are converted from internal units as lengths. The bottom
            // value picks the base level, and both values drive the offsets set after creation.
            double bottom = ConvertFromInternal(bounds.Min.Z, SpecTypeId.Length);
            double top = ConvertFromInternal(bounds.Max.Z, SpecTypeId.Length);

            Level baseLevel = ElementExtensions.FindLevelAtOrBelow(document, bottom, options, true);
            if (baseLevel is null) return null;

            // Profile-based creation from the parent's edge curves; the final false creates a
            // non-structural wall.
            wall = Wall.Create(document, EdgeCurves(profile.Parent), wallType.Id, baseLevel.Id, false);
            // This runs before the null check, so it also receives a null wall when creation
            // failed.
            FamilyLoaderExtensions.ReportMissingElement(wall, source);
            if (wall is null) return null;

            // If the profile has no child groups but the source carries entries, those entries are
            // not applied to the wall, so only a warning is logged.
            if (profile.Children?.Any() is not true && source.Entries?.Any() is true) Logger.Warning(StringTable.WallExtrasIgnoredText());

            // Parameters are transferred first. The constraint levels are then read back from the
            // wall rather than reusing baseLevel, so the offsets are measured against the levels
            // the wall holds after the transfer.
            PointTransforms.TransferParameters(wall, source, options);

            Level baseConstraint = document.GetElement(ElementExtensions.GetElementIdBuiltInParameter(wall, BuiltInParameter.WALL_BASE_CONSTRAINT)) as Level;
            // Base offset is bottom minus the base level's elevation. For example, bottom 3.5 with
            // a base level at 3.0 gives an offset of 0.5.
            PointTransforms.SetParameter(wall, BuiltInParameter.WALL_BASE_OFFSET, bottom - baseConstraint.ProjectElevation, false);
            // If the wall's top constraint resolves to a Level, the top is set as an offset from
            // that level. Otherwise the wall is unconnected, and its height is set directly as top
            // minus bottom.
            Level topConstraint = document.GetElement(ElementExtensions.GetElementIdBuiltInParameter(wall, BuiltInParameter.WALL_HEIGHT_TYPE)) as Level;
            if (topConstraint is not null) PointTransforms.SetParameter(wall, BuiltInParameter.WALL_TOP_OFFSET, top - topConstraint.ProjectElevation, false);
            else PointTransforms.SetParameter(wall, BuiltInParameter.WALL_USER_HEIGHT_PARAM, top - bottom, false);

            // Registering the wall lets a later call with the same source return it from the
            // lookup at the start of this method.
            PointTransforms.RegisterMapping(mapping, source, wall);

            return wall;
        }

        /// <summary>
        /// Every member must already be converted and cached under its id's string. A null cache or
        /// any missing member logs an error and returns null, so no partially filled group is
        /// produced.
        /// </summary>
        public static GroupList ConvertAssemblyInstance(this AssemblyInstance assembly, ConfigRoot options = null, Dictionary<string, List<IEntity>> cache = null)
        {
            options = ModelExtensions.EnsureRoot(options);
            GroupList group = ElementExtensions.GetSingleElementByKey<GroupList>(cache, assembly.Id);
            if (group is not null) return group;

            group = new GroupList()
            {
                Description = assembly.AssemblyTypeName,
            };

            foreach (var memberId in assembly.GetMemberIds())
            {
                if (cache is null || !cache.TryGetValue(memberId.ToString(), out var members))
                {
                    Logger.Error(StringTable.MissingAssemblyMemberText()); return null;
                }
                // A cache entry is a list, so every entity registered for the member id is added
                // to the group.
                group.Groups.AddRange(members);
            }

            PointTransforms.CopyIdentity(group, assembly);
            PointTransforms.TransferParameters(group, assembly, options.Templates);
            PointTransforms.TransferExtendedData(group, assembly, options.Templates);
            PointTransforms.RegisterMapping(cache, assembly.Id, group);

            return group;
        }
        /// <summary>
        /// Geometry is chosen in this order: adaptive components become a ShapeGroup of their
        /// reference point positions, and all other elements use their Location. With geometry and
        /// a converted type, view-specific elements become a message tied to the owner view's name,
        /// and the rest become an envelope. Elements with no geometry or no type still return a
        /// plain EntityBase that carries the name, identity and parameters.
        /// </summary>
        public static IEntity ConvertElement(this Element element, ConfigRoot options = null, Dictionary<string, List<IEntity>> cache = null)
        {
            // The resolver's familyInstance is set below, before the lazy Select is enumerated by
            // the List constructor, so GetReferencePointPosition reads the right instance.
            var resolver = new FamilyInstancePositionResolver();
            options = ModelExtensions.EnsureRoot(options);
            var result = ElementExtensions.GetSingleElementByKey<IEntity>(cache, element.Id);
            if (result is not null) return result;

            Component geometry = null;
            resolver.familyInstance = element as FamilyInstance;
            if (resolver.familyInstance is not null && AdaptiveComponentInstanceUtils.IsAdaptiveComponentInstance(resolver.familyInstance))
            {
                var points = AdaptiveComponentInstanceUtils.GetInstancePointElementRefIds(resolver.familyInstance).Select(resolver.GetReferencePointPosition);
                geometry = new ShapeGroup() { Members = new List<Component>(points) };
            }
            // An adaptive instance always has a ShapeGroup at this point, so only other elements,
            // or non-adaptive family instances, fall back to the location.
            if (geometry == null) geometry = ToGeometryData(element.Location);

            if (geometry is not null)
            {
                if (element.Document.GetElement(element.GetTypeId()) is ElementType elementType)
                {
                    TextValue typeValue = ConvertElementType(elementType, options, cache);
                    if (typeValue != null)
                    {
                        if (element.ViewSpecific)
                        {
                            // The dynamic cast selects the factory overload at run time from the
                            // geometry's actual type, such as a point or a curve.
                            result = ObjectFactory.CreateMessage(typeValue, element.Document.GetElement(element.OwnerViewId).Name, (dynamic)geometry);
                        }
                        else
                        {
                            result = ObjectFactory.CreateEnvelope(typeValue, (dynamic)geometry);
                        }
                        // Point-located results get an orientation frame made of the hand, facing
                        // and total-transform Z axes. A point-located element that is not a
                        // FamilyInstance gets a null frame.
                        if (geometry is Vector3D)
                        {
                            AxisSet axes = null;
                            if (element is FamilyInstance instance)
                            {
                                var hand = instance.HandOrientation;
                                var facing = instance.FacingOrientation;
                                var up = instance.GetTotalTransform().BasisZ;
                                axes = new AxisSet(
                                    new Vector3() { X = hand.X, Y = hand.Y, Z = hand.Z },
                                    new Vector3() { X = facing.X, Y = facing.Y, Z = facing.Z },
                                    new Vector3() { X = up.X, Y = up.Y, Z = up.Z });
                            }
                            ((ISpan)result).Hold = axes;
                        }
                    }
                }
            }
            // This covers missing geometry, a missing ElementType or a null type conversion, so
            // the method never returns null.
            result ??= new EntityBase();
            result.Name = element.Name;
            PointTransforms.CopyIdentity(result, element);
            PointTransforms.TransferParameters(result, element, options.Templates);
            PointTransforms.TransferExtendedData(result, element, options.Templates);
            PointTransforms.RegisterMapping(cache, element.Id, result);

            return result;
        }
        /// <summary>
        /// FromArgb with three components yields a fully opaque color, with alpha 255.
        /// </summary>
        public static System.Drawing.Color ToDrawingColor(this Autodesk.Revit.DB.Color color)
        {
            return System.Drawing.Color.FromArgb(color.Red, color.Green, color.Blue);
        }
        /// <summary>
        /// Each boundary loop becomes a composite 2D curve, and DecomposeShapes groups the loops
        /// using options.Ratio. No group means an empty style with a warning, one group is used
        /// directly, and several groups are wrapped in a NodeList. A region whose owner view is not
        /// a View returns null.
        /// </summary>
        public static StyleInfo ConvertFilledRegion(this FilledRegion region, ConfigRoot options = null, Dictionary<string, List<IEntity>> cache = null)
        {
            options = ModelExtensions.EnsureRoot(options);
            StyleInfo info = ElementExtensions.GetSingleElementByKey<StyleInfo>(cache, region.Id);
            if (info is not null) return info;

            var view = region.Document.GetElement(region.OwnerViewId) as View;
            if (view is null) return null;

            var typeValue = ConvertElementType(region.Document.GetElement(region.GetTypeId()) as ElementType, options, cache);

            List<Curve2> loops = new();
            foreach (var loop in region.GetBoundaries())
            {
                // The direct cast throws InvalidCastException if the composite curve is not a
                // Curve2.
                loops.Add((Curve2)ToCompositeCurve(loop));
            }
            var groups = GeometryFactory.DecomposeShapes(loops, options.Ratio);
            if (groups.Count == 0)
            {
                Logger.Warning(StringTable.EmptyRegionTextStart() + region.Id.ToString() + StringTable.EmptyRegionTextEnd());
                info = new StyleInfo() { Caption = typeValue, Name10 = view.Name, Style = null };
            }
            else if (groups.Count == 1) info = new StyleInfo() { Caption = typeValue, Name10 = view.Name, Style = groups[0] };
            else info = new StyleInfo() { Caption = typeValue, Name10 = view.Name, Style = new NodeList() { Nodes = new List<Element2>(groups.Cast<Element2>()) } };
            info.Description = region.Name;

            PointTransforms.CopyIdentity(info, region);
            PointTransforms.TransferParameters(info, region, options.Templates);
            PointTransforms.TransferExtendedData(info, region, options.Templates);
            PointTransforms.RegisterMapping(cache, region.Id, info);

            return info;
        }
        /// <summary>
        /// Symbol ids that are null or invalid, that don't resolve to an ElementType, or whose
        /// conversion returns null are skipped. The remaining types are appended in the order the
        /// family returns their ids.
        /// </summary>
        public static TextValueList ConvertFamily(this Family family, ConfigRoot options = null, Dictionary<string, List<IEntity>> cache = null)
        {
            options = ModelExtensions.EnsureRoot(options);
            TextValueList result = ElementExtensions.GetSingleElementByKey<TextValueList>(cache, family.Id);
            if (result is not null) return result;

            result = new TextValueList
            {
                Description = family.Name
            };

            var symbolIds = family.GetFamilySymbolIds();
            if (symbolIds is not null)
            {
                foreach (var symbolId in symbolIds)
                {
                    if (symbolId is null || symbolId == ElementId.InvalidElementId) continue;
                    if (family.Document.GetElement(symbolId) is not ElementType symbol) continue;
                    var symbolValue = ConvertElementType(symbol, options, cache);
                    if (symbolValue is null) continue;
                    result.Values.Add(symbolValue);
                }
            }

            PointTransforms.CopyIdentity(result, family);
            PointTransforms.TransferParameters(result, family, options.Templates);
            PointTransforms.TransferExtendedData(result, family, options.Templates);
            PointTransforms.RegisterMapping(cache, family.Id, result);

            return result;
        }
        /// <summary>
        /// The line style is converted as a graphics style. A view-specific curve needs its owner
        /// to be a View or the method returns null, while model curves become an envelope built
        /// from the style, the curve, -1 and a fixed text.
        /// </summary>
        public static ISpan ConvertCurveElement(this CurveElement curveElement, ConfigRoot options = null, Dictionary<string, List<IEntity>> cache = null)
        {
            options = ModelExtensions.EnsureRoot(options);
            ISpan result = ElementExtensions.GetSingleElementByKey<StyleBinding>(cache, curveElement.Id);
            if (result is not null) return result;

            var style = ConvertGraphicsStyle(curveElement.LineStyle as GraphicsStyle, options, cache);
            if (curveElement.ViewSpecific)
            {
                if (curveElement.Document.GetElement(curveElement.OwnerViewId) is not View view) return null;
                result = ObjectFactory.CreateMessage(style, view.Name, ToCurveData(curveElement.GeometryCurve));
            }
            else result = ObjectFactory.CreateEnvelope(style, ToCurveData(curveElement.GeometryCurve), -1, StringTable.Text010());
            result.Name = curveElement.Name;

            PointTransforms.CopyIdentity(result, curveElement);
            PointTransforms.TransferParameters(result, curveElement, options.Templates);
            PointTransforms.TransferExtendedData(result, curveElement, options.Templates);
            PointTransforms.RegisterMapping(cache, curveElement.Id, result);

            return result;
        }
        /// <summary>
        /// The source is built from the family name and the type name. Text holds the category
        /// name, or null when the type has no category.
        /// </summary>
        public static TextValue ConvertElementType(this ElementType elementType, ConfigRoot options = null, Dictionary<string, List<IEntity>> cache = null)
        {
            options = ModelExtensions.EnsureRoot(options);
            TextValue result = ElementExtensions.GetSingleElementByKey<TextValue>(cache, elementType.Id);
            if (result is not null) return result;

            result = ObjectFactory.CreateSource(elementType.FamilyName, elementType.Name);
            result.Text = elementType.Category?.Name;

            PointTransforms.CopyIdentity(result, elementType);
            PointTransforms.TransferParameters(result, elementType, options.Templates);
            PointTransforms.TransferExtendedData(result, elementType, options.Templates);
            PointTransforms.RegisterMapping(cache, elementType.Id, result);

            return result;
        }
        /// <summary>
        /// The source is built with no family or type name, and the style's name goes into
        /// Description instead.
        /// </summary>
        public static TextValue ConvertGraphicsStyle(this GraphicsStyle style, ConfigRoot options = null, Dictionary<string, List<IEntity>> cache = null)
        {
            options = ModelExtensions.EnsureRoot(options);
            TextValue result = ElementExtensions.GetSingleElementByKey<TextValue>(cache, style.Id);
            if (result is not null) return result;

            result = ObjectFactory.CreateSource(null, null);
            result.Description = style.Name;
            result.Text = style.Category?.Name;

            PointTransforms.CopyIdentity(result, style);
            PointTransforms.TransferParameters(result, style, options.Templates);
            PointTransforms.TransferExtendedData(result, style, options.Templates);
            PointTransforms.RegisterMapping(cache, style.Id, result);

            return result;
        }
        /// <summary>
        /// No cache is used here. If a record matches the parameter, the record's code replaces the
        /// definition name; if none matches and mappedOnly is set, null is returned. The raw value,
        /// spec type name, display string and read-only flag are read separately into the item.
        /// </summary>
        public static KeyValueItem ConvertParameter(this Parameter parameter, IEnumerable<App.Records.IRecord> records = null, bool mappedOnly = false)
        {
            if (parameter is null) return null;

            string name = parameter.Definition.Name;

            App.Records.IRecord record = ElementExtensions.FindByParameterName(records, parameter);
            if (record is not null) name = record.Code;
            else if (mappedOnly) return null;

            object value = ElementExtensions.GetParameterValue2(parameter);

            string specType = ElementExtensions.GetSpecTypeName(parameter);

            string display = ElementExtensions.GetDisplayString(parameter, true, true);

            return new KeyValueItem(name, value, specType, display, parameter.IsReadOnly);
        }
        /// <summary>
        /// The binding is looked up by the parameter's definition. If it is not an ElementBinding,
        /// the as-cast yields null, so isInstance is false and the category list stays empty.
        /// </summary>
        public static DocumentInfo ConvertParameterElement(this ParameterElement parameterElement, ConfigRoot options = null, Dictionary<string, List<IEntity>> cache = null)
        {
            options = ModelExtensions.EnsureRoot(options);
            DocumentInfo info = ElementExtensions.GetSingleElementByKey<DocumentInfo>(cache, parameterElement.Id);
            if (info is not null) return info;

            var definition = parameterElement.GetDefinition();

            var document = parameterElement.Document;
            var binding = document.ParameterBindings[definition];

            var elementBinding = binding as ElementBinding;

            string name = parameterElement.Name;

            string dataType = definition.GetDataType().TypeId;

            BuiltInParameterGroup group = ElementExtensions.GetParameterGroup(definition);
            string groupLabel = LabelUtils.GetLabelFor(group);

            bool isInstance = elementBinding is InstanceBinding;

            List<string> categories = new();
            if (elementBinding?.Categories is not null)
            {
                // Only category names are kept, in the binding's enumeration order.
                categories = elementBinding.Categories.Cast<Category>().Select(category => category.Name).ToList();
            }

            info = new DocumentInfo() { Description = name, Author = dataType, Name9 = groupLabel, IsDraft = isInstance, Tags10 = categories };
            // Shared parameters are marked with IsArchived and store their GUID as text in Notes.
            if (parameterElement is SharedParameterElement shared)
            {
                info.IsArchived = true;
                info.Notes = shared.GuidValue.ToString();
            }

            PointTransforms.CopyIdentity(info, parameterElement);
            PointTransforms.TransferParameters(info, parameterElement, options.Templates);
            PointTransforms.TransferExtendedData(info, parameterElement, options.Templates);
            PointTransforms.RegisterMapping(cache, parameterElement.Id, info);

            return info;
        }
        /// <summary>
        /// The pair is built from the sheet name and sheet number. Caption is set only when the
        /// sheet's type resolves to an ElementType.
        /// </summary>
        public static LabelInfo ConvertViewSheet(this ViewSheet sheet, ConfigRoot options = null, Dictionary<string, List<IEntity>> cache = null)
        {
            options = ModelExtensions.EnsureRoot(options);
            LabelInfo info = ElementExtensions.GetSingleElementByKey<LabelInfo>(cache, sheet.Id);
            if (info is not null) return info;

            info = ObjectFactory.CreatePair(sheet.Name, sheet.SheetNumber);

            var sheetType = sheet.Document.GetElement(sheet.GetTypeId()) as ElementType;
            if (sheetType is not null) info.Caption = ConvertElementType(sheetType, options, cache);

            info.Description = sheet.Name;

            PointTransforms.CopyIdentity(info, sheet);
            PointTransforms.TransferParameters(info, sheet, options.Templates);
            PointTransforms.TransferExtendedData(info, sheet, options.Templates);
            PointTransforms.RegisterMapping(cache, sheet.Id, info);

            return info;
        }

        /// <summary>
        /// Both overloads pass their element straight to ConvertElement2 with null for its last two
        /// arguments.
        /// </summary>
        public static EmptyRecord ConvertLoadType(this ElementType elementType, ConfigRoot options = null, Dictionary<string, List<IEntity>> cache = null) { return ConvertElement2(elementType, null, null); }
        public static EmptyRecord ConvertLoadType(this Autodesk.Revit.DB.Analysis.HVACLoadType loadType, ConfigRoot options = null, Dictionary<string, List<IEntity>> cache = null) { return ConvertElement2(loadType, null, null); }
    }
}
