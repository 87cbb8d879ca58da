using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {




        /// <summary>
        /// Returns the Payload of the first matching settings type. Any other type, or null, gives
        /// null.
        /// </summary>
        public static global::Configuration2.OptionsBase GetSourceKey(this App.Settings.SettingsBase source) { if (source is App.Settings.ElementOptions elementOptions) return elementOptions.Payload; if (source is App.Settings.ScaledSettings scaledSettings) return scaledSettings.Payload; if (source is App.Settings.TypedSettings typedSettings) return typedSettings.Payload; if (source is App.Settings.NamedOptions namedOptions) return namedOptions.Payload; if (source is App.Settings.GeometrySettings geometrySettings) return geometrySettings.Payload; if (source is App.Settings.DefaultSettings defaultSettings) return defaultSettings.Payload; return null; }

        public static List<Element> CollectCategoryElements(this Document document, List<BuiltInCategory> categories, ElementTagExport.IExportSettings settings, Dictionary<string, List<ElementId>> allowedIdsByPath, App.Settings.ExportOptions options, List<Element> existing, List<Element> extra)
        {
            var result = new List<Element>(); if (categories.Count == 0) return result;
            var categoryFilters = ((categories.Select(category => new ElementCategoryFilter(category)).Cast<ElementFilter>()))
                .ToList();
            // The early return above means there is always at least one filter here, so filter is
            // never null when WherePasses runs.
            ElementFilter filter = null; if (categoryFilters.Count == 1) filter = categoryFilters[0]; else if (categoryFilters.Count > 1) filter = new LogicalOrFilter(categoryFilters);
            var documents = GetLinkedDocumentsInView(document, settings); var skipInPlace = options.IsEditable; var activeViewId = RevitExtensions.ElementExtensions.GetIntegerId(((Element)new UIDocument(document).ActiveGraphicalView).Id);
            foreach (var linkedDocument in documents)
            {
                // linkId stays -1 when the document's path is not in LinksByName or the link is no
                // longer valid. The profile entry stored under -1 then applies.
                var linkId = -1L; RevitLinkInstance link; if (settings.LinksByName.TryGetValue(linkedDocument.PathName, out link)) if (link != null && ((Element)link).IsValidObject) linkId = RevitExtensions.ElementExtensions.GetIntegerId(((Element)link).Id);
                // Documents with no entry in ElementIdsByLink are skipped entirely. An entry with
                // an empty id list searches the whole document instead of nothing.
                List<long> ids; if (!settings.Profile.ElementIdsByLink.TryGetValue(linkId, out ids)) continue; var elementIds = ids.Select(id => RevitExtensions.ElementConverters.ToElementId(id)).ToList();
                var collector = elementIds.Any() ? new FilteredElementCollector(linkedDocument, elementIds) : new FilteredElementCollector(linkedDocument);
                var existingIds = existing.Select(element => element.Id).ToList();
                // Allowed ids only limit linked documents, and only when output is not compressed.
                // A path missing from allowedIdsByPath leaves the list null, so nothing is
                // limited.
                List<ElementId> allowedIds = null; if (linkedDocument.IsLinked && !options.IsCompressed) allowedIdsByPath.TryGetValue(linkedDocument.PathName, out allowedIds);
                foreach (var element in collector.WherePasses(filter))
                {
                    if (allowedIds != null && !allowedIds.Contains(element.Id)) continue; if (existingIds.Contains(element.Id)) continue; if (skipInPlace && element is FamilyInstance instance && IsInPlaceFamily(instance)) continue;
                    // For elements whose category id is -2000278, skip the one whose own id plus
                    // one equals the active graphical view's id. This keeps a view's own companion
                    // element out of that view's results.
                    if (RevitExtensions.ElementExtensions.GetIntegerId(element.Category.Id) == -2000278) { var viewId = RevitExtensions.ElementExtensions.GetIntegerId(element.Id) + 1; if (viewId == activeViewId) continue; }
                    result.Add(element);
                }
            }
            AddDependentElements(result, existing, extra, settings);
            // Dependent members from several sources can repeat. Only the first element per
            // ElementId is kept, in insertion order.
            return result.GroupBy(element => element.Id).Select(group => group.First()).ToList();
        }
        public static void AddDependentElements(this List<Element> result, List<Element> existing, List<Element> extra, ElementTagExport.IExportSettings settings)
        {
            // Keys cover both existing and extra elements. A member equal to any of them under
            // ElementKey2 is not added again.
            var elements = existing.Concat(extra).ToArray(); var keys = elements.Select(element => new ElementTagExport.ElementKey2(element, settings)).ToList();
            foreach (var element in elements)
            {
                // Members are looked up in the owning element's document, so members of linked
                // elements come from that link.
                var memberIds = GetMemberIds(element); if (!memberIds.Any()) continue; var members = memberIds.Select(id => element.Document.GetElement(id)).ToArray(); members = members.Where(member => !keys.Contains(new ElementTagExport.ElementKey2(member, settings))).ToArray(); result.AddRange(members);
            }
        }
    }
}
