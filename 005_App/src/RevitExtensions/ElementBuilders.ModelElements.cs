/*
 * Converts model objects into Revit document elements (duplicated element types, families,
 * parameter elements, sheets, floor plan views and viewports) and converts Revit family instances,
 * materials and family symbols back into model records, assets and section profiles. Most builders
 * first look up a cache and return a hit unchanged. On a miss they default the settings, create or
 * find the target, copy parameters onto it, and record it in the cache. Model-to-Revit builders
 * share a Guid-keyed cache, while Revit-to-model builders share a string-keyed cache that
 * BuildFamilyInstanceParts passes on to BuildMaterialAsset and BuildSectionProfile.
 */
namespace RevitExtensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Structure;
    using Autodesk.Revit.DB.Structure.StructuralSections;
    using AssemblyHooks;
    using Configuration4;
    using Constants;
    using Core;
    using App.Strings;
    using App.Exports;
    using App.Sections;
    using Geometry;
    using CurveGeometry;
    using App.Paths;
    using App.Models;
    using Analytics;
    using App.Phases;
    using App.Utilities;
    using Preferences;
    using Profiles;

    public static partial class ElementBuilders
    {
        /// <summary>
        /// Makes a new element type by duplicating the existing type whose id is marker.Revision
        /// and naming the copy marker.Label. It returns null after logging an error when that id
        /// resolves to nothing or to an element that is not an ElementType.
        /// </summary>
        public static ElementType BuildElementType(
                 this VersionMarker marker,
                 Document document,
                 Calibration settings = null,
                 Dictionary<Guid, List<long>> cache = null)
        {
            // A cache hit returns before settings are defaulted or parameters copied, so a type
            // built earlier is handed back as it stands.
            var elementType = ElementExtensions2.FindCached<ElementType>(cache, document, marker.UniqueId);

            if (elementType != null)
                return elementType;

            settings = OptionsDefaults.OrDefault(settings);

            var element = document.GetElement(ToElementId(marker.Revision));

            if (element == null)
            {
                Logger.Error(StringTable.TypeNotFoundPrefix() + marker.Revision + StringTable.TypeNotFoundSuffix());

                return null;
            }

            var sourceType = element as ElementType;

            if (sourceType == null)
            {
                Logger.Error(StringTable.TypeNotFoundPrefix() + marker.Revision + StringTable.NotAnElementTypeSuffix());

                return null;
            }

            // Duplicate adds a new element to the document, so the caller must hold an open
            // transaction.
            elementType = sourceType.Duplicate(marker.Label);

            ElementExtensions.CopyElementParameters(elementType, (IProperties)marker, settings);
            // Recording the new type under the marker's identity lets later calls for the same
            // marker take the cache path at the top instead of duplicating again.
            ElementExtensions.SetDictionaryEntry(cache, (IProperties)marker, elementType);

            return elementType;
        }

        public static Family BuildFamily(
            this PlaceCollection places,
            Document document,
            Calibration settings = null,
            Dictionary<Guid, List<long>> cache = null)
        {
            var family = ElementExtensions2.FindCached<Family>(cache, document, places.UniqueId);

            if (family != null)
                return family;

            settings = OptionsDefaults.OrDefault(settings);

            // The location types are built only for their side effect of creating and caching
            // them; the returned types are discarded.
            if (places.Locations != null && places.Locations.Count != 0)
                foreach (var location in places.Locations)
                    BuildElementType(location, document, settings, cache);

            var categories = ElementExtensions2.GetCategories(places, true);

            // The family is looked up, not created, using the categories gathered from the
            // collection and the settings' Budget value.
            family = ElementExtensions2.FindFamily(places, document, categories, settings.Budget);

            // The missing-element log runs before the null check, so it receives the family even
            // when none was found.
            FamilyElementHelpers.LogMissingElement(family, places);

            // A failed lookup is not cached, so a later call with the same collection searches
            // again.
            if (family == null)
                return null;

            ElementExtensions.CopyElementParameters(family, (IProperties)places, settings);
            ElementExtensions.SetDictionaryEntry(cache, (IProperties)places, family);

            return family;
        }

        public static ParameterElement BuildParameterElement(
            this ExportOptions options,
            Document document,
            Calibration settings = null,
            Dictionary<Guid, List<long>> cache = null)
        {
            if (options == null)
                return null;

            var parameterElement = ElementExtensions2.FindCached<ParameterElement>(cache, document, options.UniqueId);

            if (parameterElement != null)
                return parameterElement;

            settings = OptionsDefaults.OrDefault(settings);

            // The definition is fetched or created from the label together with the export option
            // fields. Its concrete kind decides how the matching parameter element is found below.
            var definition = DefinitionFactory.GetOrCreateDefinition(document, options.Label, options.FileNamePattern, options.OutputFolder, options.Overwrite, options.Exclusions, options.Compress, options.Prefix);

            // A shared (external) definition is resolved through its GUID. An internal definition
            // is resolved through its element id. Any other kind leaves parameterElement null.
            if (definition is ExternalDefinition externalDefinition)
                parameterElement = SharedParameterElement.Lookup(document, externalDefinition.GUID);

            else if (definition is InternalDefinition internalDefinition)
                parameterElement = document.GetElement(internalDefinition.Id) as ParameterElement;

            // The password is not applied to anything; a non-empty value only produces a warning.
            if (!string.IsNullOrEmpty(options.Password))
                Logger.Warning(StringTable.ParameterPasswordWarning());

            ElementExtensions.SetDictionaryEntry(cache, (IProperties)options, parameterElement);

            return parameterElement;
        }

        public static ViewSheet BuildViewSheet(
            this NamedEntry entry,
            Document document,
            Calibration settings = null,
            Dictionary<Guid, List<long>> cache = null)
        {
            if (entry == null)
                return null;

            var sheet = ElementExtensions2.FindCached<ViewSheet>(cache, document, entry.UniqueId);

            if (sheet != null)
                return sheet;

            settings = OptionsDefaults.OrDefault(settings);

            // Passing InvalidElementId creates the sheet without a title block.
            sheet = ViewSheet.Create(document, ElementId.InvalidElementId);
            sheet.Name = entry.Caption;
            // The entry's Description becomes the sheet number, and BuildViewport later finds
            // sheets by that number. A placement's Code therefore has to equal this Description
            // for its viewport to land on this sheet.
            sheet.SheetNumber = entry.Description;

            ElementExtensions.CopyElementParameters(sheet, (IProperties)entry, settings);
            ElementExtensions.SetDictionaryEntry(cache, (IProperties)entry, sheet);

            return sheet;
        }

        public static ViewPlan BuildViewPlan(
            this Contact contact,
            Document document,
            Calibration settings = null,
            Dictionary<Guid, List<long>> cache = null)
        {
            // Name selects the level and Email becomes the new view's name, so both are required
            // before anything is looked up.
            if (contact == null || string.IsNullOrEmpty(contact.Name) || string.IsNullOrEmpty(contact.Email))
                return null;

            var viewPlan = ElementExtensions2.FindCached<ViewPlan>(cache, document, contact.UniqueId);

            if (viewPlan != null)
                return viewPlan;

            settings = OptionsDefaults.OrDefault(settings);

            var levels = new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>().ToList();

            // ToList never yields null, so the effective guard here is an empty level list, which
            // makes the method return null.
            if (levels == null || levels.Count < 1)
                return null;

            // Level matching is an exact, case-sensitive name comparison. If several levels share
            // the name, the first one in collector order is used.
            var level = levels.Find(item => item.Name == contact.Name);

            if (level == null)
                return null;

            var templateId = ElementId.InvalidElementId;

            // A template is applied only when Phone names an existing plan view template; otherwise
            // details are logged and the view is created without one.
            if (!string.IsNullOrWhiteSpace(contact.Phone))
            {
                var plans = new FilteredElementCollector(document).OfClass(typeof(ViewPlan)).Cast<ViewPlan>();
                var template = plans.FirstOrDefault(item => item.IsTemplate && item.Name == contact.Phone);

                if (template == null)
                    FamilyElementHelpers.LogMFDetails(contact);

                else
                    templateId = template.Id;
            }

            // The plan is created as a coarse floor plan on the chosen level, named by the
            // contact's Email. The template id stays invalid unless a matching template was found
            // above.
            viewPlan = DefinitionFactory.CreateView(
                document,
                level,
                contact.Email,
                ViewFamily.FloorPlan,
                null,
                templateId,
                ViewDetailLevel.Coarse,
                false,
                false) as ViewPlan;

            ElementExtensions.CopyElementParameters(viewPlan, (IProperties)contact, settings);
            ElementExtensions.SetDictionaryEntry(cache, (IProperties)contact, viewPlan);

            return viewPlan;
        }

        public static Viewport BuildViewport(
            this Transaction2 placement,
            Document document,
            Calibration settings = null,
            Dictionary<Guid, List<long>> cache = null)
        {
            // Offset is required because it becomes the viewport's position on the sheet.
            if (placement == null || placement.Offset == null)
                return null;

            var viewport = ElementExtensions2.FindCached<Viewport>(cache, document, placement.UniqueId);

            if (viewport != null)
                return viewport;

            settings = OptionsDefaults.OrDefault(settings);

            if (string.IsNullOrEmpty(placement.Reference))
                return null;

            if (string.IsNullOrEmpty(placement.Code))
                return null;

            // Because ViewSheet derives from View, this collection also holds sheets and
            // templates. The first element of any of these kinds whose name equals Reference is
            // used.
            var views = new FilteredElementCollector(document).OfClass(typeof(View)).Cast<View>().ToList();
            var view = views.FirstOrDefault(item => item.Name == placement.Reference);

            if (view == null)
                return null;

            var sheets = new FilteredElementCollector(document).OfClass(typeof(ViewSheet)).Cast<ViewSheet>().ToList();
            // Sheets are matched by sheet number, the value BuildViewSheet takes from an entry's
            // Description.
            var sheet = sheets.FirstOrDefault(item => item.SheetNumber == placement.Code);

            if (sheet == null)
                return null;

            // The offset is converted to an XYZ point that places the view on the sheet.
            // Viewport.Create fails if the view cannot be added to that sheet, for example when it
            // is already placed on one.
            viewport = Viewport.Create(document, sheet.Id, view.Id, ToXyz(placement.Offset));

            ElementExtensions.CopyElementParameters(viewport, (IProperties)placement, settings);
            ElementExtensions.SetDictionaryEntry(cache, (IProperties)placement, viewport);

            return viewport;
        }

        /// <summary>
        /// Converts a structural family instance into member records. Geometry comes from the
        /// associated analytical member when one exists, and otherwise from the instance's own
        /// location. Material comes from a material asset, and the cross-section comes from the
        /// section library or from a profile built from the family symbol. Results are cached under
        /// the instance id.
        /// </summary>
        public static List<Record> BuildFamilyInstanceParts(
            this FamilyInstance instance,
            Calibration settings = null,
            Dictionary<string, List<IProperties>> cache = null)
        {
            settings = OptionsDefaults.OrDefault(settings);

            var parts = ElementExtensions2.FindCachedList<Record>(cache, instance.Id);

            if (parts != null)
                return parts;

            List<Curve2> curves = null;
            var document = instance.Document;
            var manager = AnalyticalToPhysicalAssociationManager.GetAnalyticalToPhysicalAssociationManager(document);
            // The association manager maps the physical instance to its analytical element. The
            // cast yields null when no AnalyticalMember is associated, which leads to the location
            // fallback below.
            var analyticalMember = document.GetElement(manager.GetAssociatedElementId(instance.Id)) as AnalyticalMember;

            var curve = analyticalMember?.GetCurve();

            if (curve != null)
                curves = new List<Curve2>()
                {
                    ToCurve2(curve)
                };

            // When the analytical curve is used, only the instance id is logged. Otherwise the
            // instance's own location curve is substituted.
            if (curves != null)
                FamilyElementHelpers.LogElementIdOnly(instance);
            else
                curves = new List<Curve2>()
                {
                    ElementExtensions2.GetInstanceLocation(instance, settings)
                };

            var materialId = instance.StructuralMaterialId;

            // A negative id marks an unset instance material. In that case the symbol's structural
            // material parameter is tried, and if that also resolves to no Material, the category
            // material is used.
            if (ElementExtensions2.ToLongId(materialId) < 0)
                materialId = ElementExtensions2.GetElementIdParameter(instance.Symbol, BuiltInParameter.STRUCTURAL_MATERIAL_PARAM);

            var material = instance.Document.GetElement(materialId) as Material;

            if (material == null)
                material = instance.Category.Material;

            var suffix = ElementExtensions2.GetSanitizedParameterValue(instance, settings);
            // BuildMaterialAsset returns null only when no material was resolved. The library
            // lookup and the generic asset below therefore apply only in that case.
            IBeam asset = BuildMaterialAsset(material, suffix, settings, cache);

            if (asset == null)
                asset = ElementExtensions2.FindStructuralMaterial(instance.StructuralMaterialType, suffix);

            // found records whether a real asset exists before the fallback. It controls the
            // logging below and whether a library section receives this asset.
            var found = asset != null;

            if (asset == null)
                asset = ElementExtensions2.ToStructuralAsset(instance.StructuralMaterialType, suffix);

            var symbolName = instance.Symbol.Name;
            // A section library entry with the symbol's name takes priority over building a
            // profile from the family's parameters.
            var data = MaterialLibrary.Find(StringTable.SectionLibraryKey(), symbolName, true, true) as IElementData;

            if (data == null)
            {
                var profile = BuildSectionProfile(instance.Symbol, settings, cache);

                // A missing profile is replaced by an empty sample list so that
                // ProfileFactory.Create still gets a profile. The empty case is logged by symbol
                // id.
                if (profile == null)
                    profile = new SampleList(new List<Curve2>());

                if (profile.Elements.Count == 0)
                    FamilyElementHelpers.LogSymbolIdOnly(instance.Symbol);

                if (!found)
                    FamilyElementHelpers.LogElementLabel(instance);

                data = ProfileFactory.Create(profile, asset, symbolName);
            }
            else
            {
                // The library entry is deep-cloned so that setting Info and DisplayName changes
                // only this copy, not the shared library data.
                data = ObjectCloner.DeepClone<IElementData>(data);

                // Without a found asset, the cloned section keeps its own material info and only a
                // message with the instance id is logged.
                if (!found)
                    Logger.Info(StringTable.MaterialNotFoundPrefix() + ElementExtensions2.ToLongId(instance.Id));
                else
                    data.Info = asset;

                data.DisplayName = symbolName;
            }

            parts = new List<Record>();

            if (curves != null && curves.Count != 0)
            {
                foreach (var item in curves)
                {
                    // A Contour curve is not converted to geometry. It yields a single record
                    // carrying only the section data, with a tolerance of 0.
                    if (item is Contour)
                    {
                        Logger.Warning(StringTable.CurveNotSupportedPrefix() + instance.Id);

                        parts.Add(new Record()
                        {
                            Range = data,
                            Tolerance = 0d,
                        });
                    }
                    else
                    {
                        var rotation = ElementExtensions2.GetRotationAngle(instance, settings);

                        // Other curves are tessellated and split into line segments. Each segment
                        // becomes its own member that shares the same section data and rotation,
                        // so one curved beam produces several records.
                        foreach (LineSegment segment in GeometryExtensions.ToSegments(ShapeTransforms.Tessellate(item, 0.2617993877991494, 100)))
                            parts.Add(ProfileFactory.CreateMember(segment, data, rotation, null, PathStyle.Value0, StringTable.Text9()));
                    }
                }
            }
            else
                parts.Add(new Record()
                {
                    Range = data,
                    Tolerance = 0d
                });

            // Every record gets the instance name, assembly data, copied instance parameters and
            // property mappings, all driven by the model part of the settings.
            for (var index = 0; index < parts.Count; index++)
            {
                parts[index].Label = instance.Name;
                ElementExtensions.AddElementAssemblyData(parts[index], instance);
                ElementExtensions.CopyElementParameters((IProperties)parts[index], instance, settings.ModelSettings);

                ElementExtensions.ApplyPropertyMappings(parts[index], instance, settings.ModelSettings);
            }

            // The whole list is cached under the instance id, so a repeat call returns the same
            // record objects.
            ElementExtensions.SetDictionaryEntry(cache, instance.Id, (IEnumerable<IProperties>)parts);

            return parts;
        }

        public static IBeam BuildMaterialAsset(
            this Material material,
            Calibration settings = null,
            Dictionary<string, List<IProperties>> cache = null)
        {
            // Forwards with no suffix, so the cache key and display name depend on the material
            // alone.
            return BuildMaterialAsset(material, null, settings, cache);
        }

        public static IBeam BuildMaterialAsset(
            this Material material,
            string suffix = null,
            Calibration settings = null,
            Dictionary<string, List<IProperties>> cache = null)
        {
            if (material == null)
                return null;

            // The key combines the material id with the suffix, so one material used with
            // different suffixes yields separate cached assets.
            var key = ElementExtensions2.BuildCacheKey(material.Id, suffix);

            var asset = ElementExtensions2.FindCached<IBeam>(cache, key);

            if (asset != null)
                return asset;

            settings = OptionsDefaults.OrDefault(settings);

            var materialType = ElementExtensions2.ParseStructuralMaterialType(material.MaterialClass);

            // A library match is returned directly, without a log entry, caching or renaming.
            asset = ElementExtensions2.FindStructuralMaterial(materialType, suffix);

            if (asset != null)
                return asset;

            FamilyElementHelpers.LogMaterialId(material);

            // The material class chooses the asset type, and concrete and precast concrete share
            // one type. Any other class logs a warning with the material id and falls back to a
            // generic asset.
            switch (materialType)
            {
                case StructuralMaterialType.Concrete:
                case StructuralMaterialType.PrecastConcrete:
                    asset = new SampleRowExtended();
                    break;
                case StructuralMaterialType.Aluminum:
                    asset = new SampleRow();
                    break;
                case StructuralMaterialType.Steel:
                    asset = new PhysicalProperties();
                    break;
                case StructuralMaterialType.Wood:
                    asset = new WaveSignal();
                    break;

                default:
                    Logger.Warning(string.Format(StringTable.UnknownMaterialClassFormat(), materialType, ElementExtensions2.ToLongId(material.Id)));
                    asset = new StatsRow();
                    break;
            }

            // Asset values are filled from the Revit material before naming and caching.
            ElementExtensions.ApplyStructuralAssetFromMaterial(asset, material);

            var name = material.Name;

            // With suffix "X" the name becomes the material name, the separator string, then "X".
            // A blank or whitespace suffix leaves the material name unchanged.
            if (!string.IsNullOrWhiteSpace(suffix))
                name += StringTable.NameSeparator() + suffix;

            asset.DisplayName = name;

            ElementExtensions.SetDictionaryEntry(cache, key, (IProperties)asset);

            return asset;
        }

        /// <summary>
        /// Each host-object overload casts to HostObject and forwards, so walls, floors and roofs
        /// share one conversion and one cache.
        /// </summary>
        public static List<RoofType> BuildHostObjectParts(
            this Wall wall,
            Calibration settings = null,
            Dictionary<string, List<IProperties>> cache = null)
        {
            return BuildHostObjectParts((HostObject)wall, settings, cache);
        }

        public static List<RoofType> BuildHostObjectParts(
            this Floor floor,
            Calibration settings = null,
            Dictionary<string, List<IProperties>> cache = null)
        {
            return BuildHostObjectParts((HostObject)floor, settings, cache);
        }

        public static List<RoofType> BuildHostObjectParts(
            this RoofBase roof,
            Calibration settings = null,
            Dictionary<string, List<IProperties>> cache = null)
        {
            return BuildHostObjectParts((HostObject)roof, settings, cache);
        }

        /// <summary>
        /// Produces a section profile for a family symbol. It prefers a clone of the library entry
        /// with the symbol's name, then a converter chosen by section shape, and then a generic
        /// profile. The result is tagged with the symbol's data and cached under the symbol id.
        /// </summary>
        public static IPhaseSource BuildSectionProfile(
            this FamilySymbol symbol,
            Calibration settings = null,
            Dictionary<string, List<IProperties>> cache = null)
        {
            // Unlike the other builders, settings are defaulted before the cache check.
            settings = OptionsDefaults.OrDefault(settings);

            var profile = ElementExtensions2.FindCached<IPhaseSource>(cache, symbol.Id);

            if (profile != null)
                return profile;

            var entry = MaterialLibrary.Find(StringTable.SectionLibraryKey(), symbol.Name, true, true) as IElementBase;

            // Cloning keeps later edits, such as the DisplayName assignment below, from changing
            // the library's own entry.
            if (entry != null)
                profile = ObjectCloner.CloneAs<IPhaseSource>(entry.Owner);

            if (profile == null)
            {
                // The shape comes from the symbol's section-shape parameter. A missing parameter
                // falls back to the enum value 0.
                var shape = (StructuralSectionShape)(symbol.get_Parameter(BuiltInParameter.STRUCTURAL_SECTION_SHAPE)?.AsInteger() ?? 0);

                // An undefined shape is inferred from the family name instead.
                if (shape == StructuralSectionShape.NotDefined)
                    shape = ElementExtensions2.ParseSectionShape(symbol.Family.Name);

                // Related shape variants share one converter. Shapes not listed here leave profile
                // null, which hands the symbol to the generic profile builder.
                switch (shape)
                {
                    case StructuralSectionShape.CProfile:
                    case StructuralSectionShape.CProfileWithLips:
                        profile = ToColdFormedChannelSection(symbol);
                        break;
                    case StructuralSectionShape.IWelded:
                        profile = ToIWeldedSection(symbol);
                        break;
                    case StructuralSectionShape.RectangleParameterized:
                    case StructuralSectionShape.RectangularBar:
                    case StructuralSectionShape.ConcreteRectangle:
                        profile = ToConcreteRectangleSection(symbol);
                        break;
                    case StructuralSectionShape.LAngle:
                    case StructuralSectionShape.LProfile:
                        profile = ToAngleSection(symbol);
                        break;
                    case StructuralSectionShape.RectangleHSS:
                        profile = ToHssSection(symbol);
                        break;
                    case StructuralSectionShape.CParallelFlange:
                    case StructuralSectionShape.CSlopedFlange:
                        profile = ToChannelSection(symbol);
                        break;
                    case StructuralSectionShape.IWideFlange:
                    case StructuralSectionShape.IParallelFlange:
                        profile = ToIShapeProfile(symbol);
                        break;
                    case StructuralSectionShape.ISplitParallelFlange:
                    case StructuralSectionShape.ISplitSlopedFlange:
                    case StructuralSectionShape.StructuralTees:
                        profile = ToTeeSectionProfile(symbol);
                        break;
                    case StructuralSectionShape.ZProfile:
                        profile = ToZSectionProfile(symbol);
                        break;
                    case StructuralSectionShape.RoundBar:
                    case StructuralSectionShape.RoundHSS:
                        profile = ToRoundSectionProfile(symbol);
                        break;
                }
            }

            if (profile == null)
                profile = BuildGenericProfile(symbol, settings);

            // When even the generic builder fails, null is returned without caching, so the next
            // call tries again.
            if (profile == null)
                return null;

            ElementExtensions.AddElementAssemblyData(profile, symbol);
            ElementExtensions.CopyElementParameters((IProperties)profile, symbol, settings.ModelSettings);

            ElementExtensions.ApplyPropertyMappings(profile, symbol, settings.ModelSettings);

            // DisplayName is set last, so it replaces any name a library clone or converter
            // supplied.
            profile.DisplayName = symbol.Name;

            ElementExtensions.SetDictionaryEntry(cache, symbol.Id, (IProperties)profile);

            return profile;
        }
    }
}
