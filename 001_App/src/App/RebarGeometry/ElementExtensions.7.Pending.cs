// Members of ElementExtensions.7.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Data.Entity.Design.PluralizationServices;
using System.Globalization;
using System.IO;
using System.Linq;
using App.Contracts3;
using App.Features;
using App.Settings;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Configuration2;
using ElementTagExport;
using Resources;
using RevitExtensions;
using Routing;
using RevitElementExtensions = RevitExtensions.ElementExtensions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {


        public static List<(LineOptions, List<Element>)> ExcludeRedundantRunElements(
            this List<(LineOptions, List<Element>)> groups, IExportSettings settings, List<ElementGroup> elementGroups
        )
        {
            var minimumSizes = elementGroups.BuildMinimumSizeMap();

            var allTargetHostElementIds = groups.SelectMany(p => p.Item2.Select(e => e.Id)).Distinct().ToList();

            var filteredTieredSystemsHostElementIds = new List<ElementId>();

            List<ElementId> alreadySpec = settings.Options.cpD;
            foreach (KeyValuePair<string, List<List<ElementId>>> path in settings.ParameterPathsAlt)
            {
                foreach (List<ElementId> pathIds in path.Value)
                {
                    List<ElementId> commonIds = pathIds.Intersect(allTargetHostElementIds).ToList();
                    // A path sharing fewer than two ids with the target groups has nothing to thin
                    // out, so it is skipped.
                    if (commonIds.Count <= 1)
                    {
                        continue;
                    }

                    Document doc = settings.Document;
                    // Paths keyed by a link name resolve ids in that link's document; other keys
                    // fall back to the host document.
                    if (settings.LinksByName.TryGetValue(path.Key, out RevitLinkInstance value))
                    {
                        doc = value.GetLinkDocument();
                    }

                    List<MEPCurve> ducts = commonIds.Select(id => doc.GetElement(id))
                        .Select(e => e as MEPCurve)
                        .Where(m => m != null)
                        .ToList();
                    if (ducts.Count == 0)
                    {
                        continue;
                    }

                    // Only categories with a configured minimum size are thinned; the first
                    // curve's category stands for the whole path.
                    if (!minimumSizes.TryGetValue(ducts.First().Category?.Id, out double num))
                    {
                        continue;
                    }

                    // Ids already specified act as split points, so the path is thinned piecewise
                    // between them instead of as one run.
                    List<ElementId> commonSpecies = alreadySpec.Intersect(pathIds).ToList();
                    if (commonSpecies.Any())
                    {
                        filteredTieredSystemsHostElementIds.AddRange(
                            CollectShortRunIds(ducts, pathIds, commonSpecies, settings, num)
                        );

                        continue;
                    }

                    double value3 = num;
                    // A curve at least a quarter of the category limit long is kept outright as
                    // the run's representative.
                    double num2 = value3 / 4.0;
                    List<List<MEPCurve>> list2 = SplitCurvesByLength(ducts, num, settings);
                    foreach (List<MEPCurve> ducts2 in list2)
                    {
                        // A chunk holding one curve is its own representative and loses nothing.
                        if (ducts2.Count <= 1)
                        {
                            continue;
                        }

                        Element selected = SelectBalancedCurve(ducts2, num2, settings);
                        // Every curve in the chunk except the chosen one is queued for removal.
                        filteredTieredSystemsHostElementIds.AddRange(
                            ducts2.Select(e => e.Id)
                                .Where(s => s != selected.Id));
                    }
                }
            }

            // Group order and LineOptions are preserved; only elements queued for removal are
            // dropped, so a group may end up empty.
            List<(LineOptions, List<Element>)> result =
                new List<(LineOptions, List<Element>)>();
            foreach ((LineOptions, List<Element>) entry in groups)
            {
                LineOptions item = entry.Item1;
                List<Element> elements = entry.Item2;
                List<Element> kept = elements
                    .Where(s => !filteredTieredSystemsHostElementIds.Contains(s.Id))
                    .ToList();
                result.Add((item, kept));
            }

            return result;
        }
        public static Dictionary<ElementId, double> BuildMinimumSizeMap(
            this List<ElementGroup> groups
        )
        {
            Dictionary<ElementId, double> dictionary = new Dictionary<ElementId, double>();
            foreach (ElementGroup group in groups)
            {
                GeometrySettings geometrySettings = group.cPE as GeometrySettings;
                if (geometrySettings is null)
                {
                    continue;
                }

                double singleLimit = geometrySettings.Tolerance;

                ElementId key = ElementConverters.ToElementId(geometrySettings.Detail.x31e71640228bd994);

                // When several groups share a category, the smallest tolerance wins; tolerances 3
                // and 2 give 2.
                if (dictionary.TryGetValue(key, out double value))
                {
                    if (singleLimit < value)
                    {
                        dictionary[key] = singleLimit;
                    }
                }
                else
                {
                    dictionary.Add(key, singleLimit);
                }
            }

            return dictionary;
        }
        public static List<string> GetRootLinkTypeNames(this Document document)
        {
            Dictionary<string, List<ElementId>> dictionary = new Dictionary<string, List<ElementId>>();
            foreach (RevitLinkInstance item in new FilteredElementCollector(document)
                         .OfClass(typeof(RevitLinkInstance)))
            {
                if (item.GetLinkDocument() == null)
                {
                    continue;
                }

                RevitLinkType revitLinkType =
                    document.GetElement(item.GetTypeId()) as RevitLinkType;

                // Only top-level links are kept; nested links are skipped.
                if (revitLinkType.GetParentId() != ElementId.InvalidElementId)
                {
                    continue;
                }

                string item2 = document.GetElement(item.GetTypeId())
                    .get_Parameter((BuiltInParameter)(-1002001)).AsString();
                if (item2 == null)
                {
                    string a = item.GetLinkDocument().PathName;
                    if (a != null)
                    {
                        item2 = Path.GetFileName(a);
                    }
                }

                // A link without the name parameter and without a path name reaches here with a
                // null key, which the dictionary does not accept.
                if (!dictionary.ContainsKey(item2))
                {
                    dictionary[item2] = new List<ElementId>();
                }

                dictionary[item2].Add(item.Id);
            }

            // Names loaded by more than one instance are dropped, so only names with exactly one
            // instance are returned.
            List<string> filenames = dictionary.Where(kvp => kvp.Value.Count == 1).Select(kvp => kvp.Key).ToList();

            return filenames;
        }
        public static bool IsNestedLinkInstance(this RevitLinkInstance linkInstance)
        {
            var revitLinkType =
                linkInstance.Document.GetElement(linkInstance.GetTypeId()) as RevitLinkType;

            return revitLinkType.IsNestedLink;
        }
        public static List<Document>
            GetLinkedDocumentsInView(this Document source, IExportSettings singleLinkDescription)
        {
            // Entry -1 of dbO holds the link instance ids considered for the view, and the indexer
            // throws when that key is absent.
            var linkIds = singleLinkDescription.Profile.dbO[-1L];

            List<Document> documents = singleLinkDescription.LinksByName.Values
                .Where(s => linkIds.Contains(s.Id))
                .Select(s => s.GetLinkDocument())
                .ToList();

            documents.Insert(0, source);

            return documents;
        }
}
}
