// Members of ElementExtensions.8.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

using App.Contracts3;
using App.Geometry;
using App.Settings;
using ElementTagExport;
using Geometry;
using RevitExtensions;
using Routing;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {

        public static ElementCategoryInfo ToExtractionResult(this App.Settings.ExportOptions options, Document document, View view)
        {
            switch (options)
            {
                case CompositeSettings composite:
                    return BuildProjectExtraction(composite, document, view);
                case SettingsProvider provider:
                    return BuildLinkExtraction(provider, document, view);
                default:
                    throw new ArgumentException("Unsupported export options type.", nameof(options));
            }
        }
        public static ElementCategoryInfo BuildProjectExtraction(this CompositeSettings settings, Document document, View view)
        {
            BundleContext result = new BundleContext();
            ViewTagExtensions.ResolveFamilySymbols(settings.Sections, document, view);
            FillExtraction(result, settings, document, view);
            return result;
        }
        public static ElementCategoryInfo BuildLinkExtraction(this SettingsProvider settings, Document document, View view)
        {
            SelectionState result = new SelectionState();
            ViewTagExtensions.ResolveFamilySymbols(settings.Sections, document, view);
            FillExtraction(result, settings, document, view);
            return result;
        }
        public static void FillExtraction(this ElementCategoryInfo info, App.Settings.ExportOptions options, Document document, View view)
        {
            // Only sections hosted on a real level, with a positive id, are grouped by level.
            // Within each level they are ordered by the host level's project elevation.
            info.SectionsByLevel = options.Sections.Where(s => s.Target.Host.LevelId.IntegerValue > 0).GroupBy(s => s.Target.Host.LevelId.IntegerValue).ToDictionary(g => (long)g.Key, g => g.OrderBy(s => s.Target.Host.Level.ProjectElevation).ToList());
            // The visible-element map is built first because the link instances depend on it, and
            // the element map stored on ViewState is then rebuilt from that same map.
            Dictionary<Document, HashSet<ElementId>> visibleIds = ExportElementMap(document, (IExportSettings)info, view);
            info.LinkInstances = document.GetLinkInstances(visibleIds);
            info.LinkTransforms = info.LinkInstances.ToDictionary(link => link.Key, link => link.Value.GetTotalTransform());
            info.Document = document;
            // ViewState must exist before ElementMap is assigned, and before AddLevelRecords,
            // which reads its ViewDirection.
            info.ViewState = CreateViewState(document, view, options);
            info.ViewState.ElementMap = ExportElementMap(document, (IExportSettings)info, visibleIds);
            // Extraction categories are resolved before element categories, following the same
            // order as the settings were filled.
            info.ExtractionCategories = options.GetExtractionCategories(info);
            info.ElementCategories = info.GetElementCategories(options);
            // Parameter filters are keyed by name, and only the first filter with a given name is
            // kept, so duplicate names cannot make ToDictionary throw.
            info.ParameterFilters = new FilteredElementCollector(document).OfClass(typeof(ParameterFilterElement)).GroupBy(x => x.Name).Select(x => x.First()).ToDictionary(x => x.Name, x => x as ParameterFilterElement);
            PairHolder<List<ElementKey2>, List<ElementKey2>> comparison = CompareElementsAfterDelete(document, info);
            info.PrimaryKeys = comparison.First;
            info.SecondaryKeys = comparison.Second;
            // Level records and floor faces come last because they rely on Document, ViewState and
            // LinkTransforms, all of which are set above.
            info.AddLevelRecords(options);
            info.AddFloorFaces(options);
        }
        public static void AddLevelRecords(this ElementCategoryInfo info, App.Settings.ExportOptions options)
        {
            // Nothing is added unless at least one section is hosted on a real level.
            if (!options.Sections.Any(x => x.Target.Host.LevelId.IntegerValue > 0)) return;
            foreach (Level level in new FilteredElementCollector(info.Document).OfClass(typeof(Level)))
            {
                // Levels whose flag parameter reads zero are skipped.
                if (level.get_Parameter((BuiltInParameter)(-1007111)).AsInteger() == 0) continue;
                double elevation = ElementConverters.ConvertToInternal(level.ProjectElevation, SpecTypeId.Length);
                // Each pose carries only the converted elevation as Z, with X and Y left at their
                // defaults, and the view direction as its direction.
                info.LevelPoses.Add(new Pose { Location = new Vector3D { Z = elevation }, Direction = info.ViewState.ViewDirection });
            }
        }
        public static void AddFloorFaces(this ElementCategoryInfo info, App.Settings.ExportOptions options)
        {
            // Floor faces are collected only when some level-hosted section has a level whose
            // datum text is missing or does not contain both "WOOD" and "ALIGN".
            if (!options.Sections.Any(x => x.Target.Host.LevelId.IntegerValue > 0 && (x.Target.Host.Level.get_Parameter(BuiltInParameter.DATUM_TEXT).AsValueString() is not string s || (s.IndexOf("WOOD", StringComparison.OrdinalIgnoreCase) < 0 || s.IndexOf("ALIGN", StringComparison.OrdinalIgnoreCase) < 0)))) return;
            Document doc = info.Document;
            List<Document> documents = GetAllLinkedDocuments(doc);
            foreach (Document mdoc in documents)
            {
                Transform trans = null;
                // Find if the document is linked, if so, get its transform.
                if (mdoc.IsLinked) info.LinkTransforms.TryGetValue(mdoc.PathName, out trans);
                Matrix4x4 transform = trans != null ? ElementConverters.ToMatrixData(trans) : null;
                var floors = new FilteredElementCollector(mdoc).OfClass(typeof(Floor)).OfCategory(BuiltInCategory.OST_Floors).WhereElementIsNotElementType();
                foreach (var item in floors)
                {
                    Floor floor = (Floor)item;
                    // Floors whose flag parameter reads zero are skipped.
                    if (floor.get_Parameter((BuiltInParameter)(-1001954)).AsInteger() == 0) continue;
                    // The largest top face and the largest bottom face are taken. First() throws
                    // if the floor yields no top or bottom face references.
                    Face topFace = HostObjectUtils.GetTopFaces(floor).Select(r => floor.GetGeometryObjectFromReference(r) as Face).OrderByDescending(x => x.Area).First();
                    Face bottomFace = HostObjectUtils.GetBottomFaces(floor).Select(r => floor.GetGeometryObjectFromReference(r) as Face).OrderByDescending(x => x.Area).First();
                    foreach (Face face in new Face[] { topFace, bottomFace })
                    {
                        if (!(face is PlanarFace planarFace)) continue;
                        ConstraintGroup convertedFace = ElementConverters.ToPlanarFaceData(planarFace);
                        // Any conversion that fails or comes back partial is skipped rather than
                        // added.
                        if (convertedFace is null || convertedFace.Parent is null || convertedFace.Children.Contains(null)) continue;
                        if (transform != null) convertedFace = GeometryExtensions2.ApplyTransform(convertedFace, transform);
                        info.FloorFaces.Add(convertedFace);
                    }
                }
            }
        }

        public static List<List<ElementId>> GetMepSystemGroups(this Document document, View view, List<MEPCurve> curves)
        {
            // Only system types that actually occur on the given curves are collected, and curves
            // without a system are ignored. When none of the curves has a system, no type filter
            // is added and every MEPSystem in the document is considered.
            var systemTypes = curves.Select(c => c.MEPSystem?.GetType()).Where(t => t != null).ToHashSet();
            List<ElementFilter> filters = systemTypes.Select(t => new ElementClassFilter(t)).Cast<ElementFilter>().ToList();
            FilteredElementCollector collector = new FilteredElementCollector(document).OfClass(typeof(MEPSystem));
            if (filters.Any()) collector.WherePasses(new LogicalOrFilter(filters));
            List<Element> systems = new List<Element>();
            foreach (Element element in collector)
            {
                // A bounding box in the view is used as the visibility test, but only for the host
                // document. Systems in a linked document are all kept, because view-specific
                // bounding boxes do not apply to them.
                if (document.IsLinked || element.get_BoundingBox(view) != null) systems.Add(element);
            }
            Dictionary<ElementId, List<Wire>> wireMap = new Dictionary<ElementId, List<Wire>>();
            // The wire map is built only when at least one electrical system type is present, and
            // it stays empty otherwise.
            if (systemTypes.Contains(typeof(ElectricalSystem))) wireMap = GetWiresByMepSystem(document);
            List<List<ElementId>> systemComponentGroups = new List<List<ElementId>>();
            foreach (MEPSystem system in systems)
            {
                // Electrical systems are grouped by their unconnected wires. Every other system is
                // split into paths, and each path becomes its own group.
                if (system is ElectricalSystem electricalSystem)
                {
                    List<ElementId> systemComponents = GetUnconnectedWireIds(electricalSystem, wireMap);
                    // Empty wire groups are dropped so that callers never receive an empty group
                    // from an electrical system.
                    if (systemComponents.Any()) systemComponentGroups.Add(systemComponents);
                }
                else
                {
                    List<List<ElementId>> paths = GetSystemPaths(system, false, false, wireMap);
                    // A null result from GetSystemPaths means the system contributes nothing; it
                    // is not treated as an error.
                    if (paths != null) systemComponentGroups.AddRange(paths);
                }
            }
            return systemComponentGroups;
        }
        public static List<BuiltInCategory> GetElementCategories(this IExportSettings settings, App.Settings.ExportOptions options)
        {
            List<BuiltInCategory> categories;
            // The preset list is returned directly, so the Remove call below changes that shared
            // list for every later caller.
            if (settings.Profile.IsPlumbing) categories = CategoryPresets.PlumbingCategories;
            else categories = CategoryPresets.MechanicalCategories;
            BuiltInCategory[] filterCategories = options.Filters.Select(f => f.Category).ToArray();
            if (filterCategories.Contains((BuiltInCategory)(-2000190))) categories.Remove((BuiltInCategory)(-2000190));
            return categories;
        }
        public static Dictionary<string, RevitLinkInstance> GetLinkInstances(this Document document, Dictionary<Document, HashSet<ElementId>> availableLinks = null)
        {
            HashSet<ElementId> availableIds = null;
            // The indexer throws if a map is passed that has no entry for this document.
            if (availableLinks != null) availableIds = availableLinks[document];
            Dictionary<string, List<RevitLinkInstance>> links = new Dictionary<string, List<RevitLinkInstance>>();
            foreach (RevitLinkInstance link in new FilteredElementCollector(document).OfClass(typeof(RevitLinkInstance)))
            {
                if (availableIds != null && !availableIds.Contains(link.Id)) continue;
                Document typeDoc = link.GetLinkDocument();
                // Link instances whose linked document is not loaded are skipped.
                if (typeDoc == null)
                {
                    continue;
                }
                PathExtensions.AddToListDictionary(links, typeDoc.PathName, link);
            }
            Dictionary<string, RevitLinkInstance> renderedLinks = new Dictionary<string, RevitLinkInstance>();
            foreach (var entry in links)
            {
                // For each linked document path, an instance whose type is a nested overlay is
                // preferred. Otherwise the first instance found is used.
                RevitLinkInstance firstLink = entry.Value.FirstOrDefault(x => ((RevitLinkType)x.Document.GetElement(x.GetTypeId())).IsNestedOverlay());
                if (firstLink == null) firstLink = entry.Value.First();
                renderedLinks[entry.Key] = firstLink;
            }
            return renderedLinks;
        }
        public static List<BuiltInCategory> GetExtractionCategories(this App.Settings.ExportOptions options, IExportSettings settings)
        {
            HashSet<BuiltInCategory> taggables = options.Filters.Select(f => f.Category).ToHashSet();
            // Categories of sections not hosted on a level, with a negative level id, are dropped
            // from the taggable set.
            List<BuiltInCategory> sectionCategories = options.Sections.Where(s => s.Target.Host.LevelId.IntegerValue < 0).Select(s => s.Target.Category).ToList();
            sectionCategories.ForEach(c => taggables.Remove(c));
            // Either of these two categories pulls in a third one as well.
            if (taggables.Contains((BuiltInCategory)(-2000200)) || taggables.Contains((BuiltInCategory)(-2000279)))
            {
                taggables.Add((BuiltInCategory)(-2000278));
            }
            // Excluded categories are removed after that addition, so they can still remove the
            // added category. The addition further down happens after the exclusions, so it is not
            // subject to them.
            settings.ExcludedCategories.ForEach(c => taggables.Remove(c));
            if (taggables.Contains((BuiltInCategory)(-2000190))) taggables.Add((BuiltInCategory)(-2002000));
            List<BuiltInCategory> alternateCategories = GetAlternateCategories(settings);
            List<BuiltInCategory> primaryCategories = GetPrimaryCategories(settings);
            // Host categories are the non-level section categories that are neither primary nor
            // alternate. Those categories, along with alternate ones, are removed from the result.
            List<BuiltInCategory> hostCategories = options.Sections.Where(s => s.Target.Host.LevelId.IntegerValue < 0).Select(s => s.Target.Category).Except(primaryCategories).Except(alternateCategories).ToList();
            List<BuiltInCategory> tagCategories = taggables.Except(alternateCategories).Except(hostCategories).ToList();
            return tagCategories;
        }
}
}
