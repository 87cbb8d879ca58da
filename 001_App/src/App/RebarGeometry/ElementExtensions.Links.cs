/*
 * Extension methods on Revit documents, link instances and MEP curve lists that gather host and
 * linked documents, map categories to singular-named counterparts, measure which elements vanish
 * or appear when one category is deleted, and thin out runs of short curves. The main flow is
 * ExcludeRedundantRunElements. It takes per-category limits from BuildMinimumSizeMap and walks
 * every stored path. It hands each path to CollectShortRunIds or SplitCurvesByLength, and
 * SelectBalancedCurve picks the one curve per chunk that is kept. Every other id gathered this way
 * is removed from the incoming element groups. The link helpers read only the model, while the
 * deletion comparison always rolls its transaction back.
 */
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

        /// <summary>
        /// Returns the ids to exclude, not the ids to keep. The path is cut at the positions of
        /// specifiedIds. A segment whose total curve length is within maxLength contributes every
        /// id it holds, including ids that are not curves. Longer segments are chunked with
        /// ChunkBySum, and each chunk contributes all ids except its SelectBalancedCurve pick.
        /// </summary>
        public static List<ElementId> CollectShortRunIds(List<MEPCurve> ducts, List<ElementId> pathIds,
            List<ElementId> specifiedIds, IExportSettings singleLinkDescription, double maxLength)
        {
            // The document is taken from the first curve, so an empty ducts list yields an empty
            // result.
            Document doc = ducts.FirstOrDefault()?.Document;
            if (doc == null) return new List<ElementId>();

            // In the shown caller specifiedIds is an intersection with pathIds, so each IndexOf
            // here is non-negative; sorting keeps the split points in path order.
            List<int> splitIndices = specifiedIds
                .Select(id => pathIds.IndexOf(id))
                .OrderBy(index => index)
                .ToList();
            List<List<ElementId>> segments = Diagnostics.ObjectExtensions.SplitList(pathIds, splitIndices);

            var resultIds = new List<ElementId>();
            foreach (List<ElementId> segment in segments)
            {
                List<MEPCurve> segmentDucts = segment
                    .Select(id => doc.GetElement(id))
                    .Where(e => e is MEPCurve)
                    .Cast<MEPCurve>()
                    .ToList();
                if (segmentDucts.Count == 0)
                {
                    continue;
                }

                // Example: with maxLength 10, a segment of curves measuring 3, 4 and 2 sums to 9,
                // so the whole segment is excluded.
                double length = segmentDucts.Sum(s => GetElementLength(s, singleLinkDescription, false));
                if (length <= maxLength)
                {
                    resultIds.AddRange(segment);
                    continue;
                }

                List<List<MEPCurve>> chunks = ChunkBySum(segmentDucts, maxLength, singleLinkDescription);
                foreach (List<MEPCurve> chunk in chunks)
                {
                    // The threshold handed to SelectBalancedCurve is a quarter of the limit, e.g.
                    // 2.5 for a limit of 10.
                    double minimumLength = maxLength / 4.0;
                    Element selected = SelectBalancedCurve(chunk, minimumLength, singleLinkDescription);
                    resultIds.AddRange(chunk.Select(s => s.Id).Where(s => s != selected.Id));
                }
            }

            return resultIds;
        }
        /// <summary>
        /// Picks the one curve to keep, and ducts must be non-empty because First is called on it.
        /// If the longest curve, measured with the true flag, reaches maxSize, that curve is
        /// returned. Otherwise the list, sorted longest first, is split at Count/2, and the first
        /// half is reversed and interleaved with the second. The head of that sequence is the
        /// element at index Count/2 - 1. Example: lengths 9, 7, 5, 3 interleave to 7, 5, 9, 3, so 7
        /// is chosen. A single curve leaves the first half empty and is returned itself.
        /// </summary>
        public static Element SelectBalancedCurve(this List<MEPCurve> ducts, double maxSize,
            IExportSettings singleLinkDescription)
        {
            MEPCurve fit2 = null;
            List<MEPCurve> ordered = ducts
                .OrderByDescending(s => GetElementLength(s, singleLinkDescription, false))
                .ToList();
            double longest = GetElementLength(ordered.First(), singleLinkDescription, true);

            if (longest >= maxSize)
            {
                fit2 = ordered.First();
            }
            else
            {
                List<MEPCurve> firstHalf = ordered.Take(ordered.Count / 2).Reverse().ToList();
                List<MEPCurve> secondHalf = ordered.Skip(ordered.Count / 2).ToList();
                int pairCount = Math.Min(firstHalf.Count, secondHalf.Count);
                List<MEPCurve[]> pairs = new List<MEPCurve[]>();
                for (int i = 0; i < pairCount; i++)
                {
                    pairs.Add(new[] { firstHalf[i], secondHalf[i] });
                }

                List<MEPCurve> interleaved = pairs
                    .SelectMany(pair => pair)
                    .Concat(secondHalf.Skip(firstHalf.Count))
                    .ToList();
                fit2 = interleaved.First();
            }

            return fit2;
        }
        /// <summary>
        /// Reports the effect of deleting every element of one fixed category in the active view.
        /// First holds mapped keys that disappear, and Second holds keys that appear. Both
        /// differences rely on ElementKey2 equality. The deletion and the crop change run inside a
        /// transaction that is rolled back on both return paths, so the model ends unchanged.
        /// </summary>
        public static PairHolder<List<ElementKey2>, List<ElementKey2>> CompareElementsAfterDelete(this Document document, IExportSettings singleLinkDescription)
        {
            DeleteContext deleteContext = new DeleteContext();
            deleteContext.Context = singleLinkDescription;
            using (Transaction transaction = new Transaction(document, StringTable.Vv()))
            {
                transaction.Start();

                View view = GetActiveViewOrPlan(document);
                // Turning the crop box off before regenerating lets the view-scoped collectors see
                // elements outside the crop region. The rollback undoes this setting as well.
                view.CropBoxActive = false;
                document.Regenerate();
                // The before snapshot must be taken before the deletion, using MapElementFirst on
                // the same DeleteContext whose MapElementSecond maps the after snapshot.
                ElementKey2[] first2 = (from i in new FilteredElementCollector(document, view.Id)
                        .WhereElementIsNotElementType()
                    select deleteContext.MapElementFirst(i)).ToArray();
                var fd = new FilteredElementCollector(document, GetActiveViewOrPlan(document).Id)
                    .WhereElementIsNotElementType()
                    .OfCategory((BuiltInCategory)(-2000191))
                    .ToElementIds();

                // When the category has no elements in the view there is nothing to compare, so
                // both lists come back empty.
                if (fd.Count == 0)
                {
                    transaction.RollBack();
                    return new PairHolder<List<ElementKey2>, List<ElementKey2>>
                    {
                        First = new List<ElementKey2>(),
                        Second = new List<ElementKey2>()
                    };
                }

                document.Delete(fd);
                document.Regenerate();
                ElementKey2[] items2 = (from i in new FilteredElementCollector(document, view.Id)
                        .WhereElementIsNotElementType()
                    select deleteContext.MapElementSecond(i)).ToArray();

                // The set difference in one direction gives the new keys and in the other
                // direction the removed keys. Their order in the returned pair is removed first,
                // then new.
                List<ElementKey2> hes = items2.Except(first2).ToList();
                List<ElementKey2> list = first2.Except(items2).ToList();
                transaction.RollBack();
                return new PairHolder<List<ElementKey2>, List<ElementKey2>>
                {
                    First = list, Second = hes
                };
            }
        }
        /// <summary>
        /// The host document comes first, followed by the document of each loaded link instance.
        /// Unloaded links are skipped, and a link placed several times contributes its document
        /// once per instance.
        /// </summary>
        public static List<Document> GetAllLinkedDocuments(
            this Document document
        )
        {
            List<Document> list = (from rli in new FilteredElementCollector(document).OfClass(typeof(RevitLinkInstance))
                    .Cast<RevitLinkInstance>()
                where rli.GetLinkDocument() != null
                select rli.GetLinkDocument()).ToList();
            list.Insert(0, document);
            return list;
        }
        /// <summary>
        /// Maps a category to the category whose name is the singular of its last word. The preset
        /// map is returned as is, as the same shared instance, when it already holds more than 30
        /// pairs. Otherwise the map is rebuilt from the document's categories.
        /// </summary>
        public static Dictionary<BuiltInCategory, BuiltInCategory> BuildCategorySingularMap(
            this Document document
        )
        {
            if (CategoryPresets.CategoryPairMap.Count > 30)
            {
                return CategoryPresets.CategoryPairMap;
            }

            Dictionary<BuiltInCategory, BuiltInCategory> dictionary = new Dictionary<BuiltInCategory, BuiltInCategory>();
            foreach (Category item in document.Settings.Categories)
            {
                // Only categories that accept bound parameters and are shown in the UI are
                // considered.
                if (!item.AllowsBoundParameters || !item.IsVisibleInUI)
                {
                    continue;
                }

                var categoryId = item.Id;
                BuiltInCategory builtInCategory = (BuiltInCategory)RevitElementExtensions.GetIntegerId(categoryId);

                if (builtInCategory.ToString().EndsWith(StringTable.Text260()))
                {
                    continue;
                }

                // The enum name is rewritten and a fixed-length suffix is trimmed. The text is
                // then split into title-case words so that only the last word is singularized
                // before the name is reassembled.
                string text = builtInCategory.ToString().Replace(StringTable.Vu(), StringTable.Text010());
                if (text.EndsWith(StringTable.VV()))
                {
                    text = text.Substring(0, text.Length - 6);
                }
                else if (text.EndsWith(StringTable.Sv()))
                {
                    text = text.Substring(0, text.Length - 5);
                }

                List<string> list = WpfHelpers.ToTitleWords(text).Split().ToList();
                string value = PluralizationService.CreateService(new CultureInfo(StringTable.Text000())).Singularize(list.Last());
                list[list.Count - 1] = value;
                string value2 = StringTable.Vu() + string.Join(StringTable.Text010(), list) + StringTable.Text260();
                // Candidates that do not parse to an existing BuiltInCategory are dropped, so only
                // real counterparts enter the map.
                if (!Enum.TryParse(value2, out BuiltInCategory result))
                {
                    continue;
                }

                dictionary[builtInCategory] = result;
            }

            return dictionary;
        }










        /// <summary>
        /// Removes redundant curves from each group while keeping each group's LineOptions and the
        /// order of the groups. A group's elements are filtered, and a group is never removed.
        /// </summary>
        public static List<(LineOptions, List<Element>)> ExcludeRedundantRunElements(
            this List<(LineOptions, List<Element>)> groups, IExportSettings settings, List<ElementGroup> elementGroups
        )
        {
            // Each category gets the smallest tolerance across the element groups, and that value
            // serves as the run length limit for the category's curves.
            var minimumSizes = elementGroups.BuildMinimumSizeMap();

            var allTargetHostElementIds = groups.SelectMany(p => p.Item2.Select(e => e.Id)).Distinct().ToList();

            var filteredTieredSystemsHostElementIds = new List<ElementId>();

            List<ElementId> alreadySpec = settings.Options.AlreadyTaggedIds;
            foreach (KeyValuePair<string, List<List<ElementId>>> path in settings.ParameterPathsAlt)
            {
                foreach (List<ElementId> pathIds in path.Value)
                {
                    List<ElementId> commonIds = pathIds.Intersect(allTargetHostElementIds).ToList();
                    // A path sharing at most one id with the target elements has nothing to thin.
                    if (commonIds.Count <= 1)
                    {
                        continue;
                    }

                    Document doc = settings.Document;
                    // A path key matching a link name means its ids belong to that link's
                    // document. Any other key is resolved in the host document.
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

                    // The first curve's category selects the limit, and paths whose category has
                    // no configured limit are left untouched.
                    if (!minimumSizes.TryGetValue(ducts.First().Category?.Id, out double num))
                    {
                        continue;
                    }

                    List<ElementId> commonSpecies = alreadySpec.Intersect(pathIds).ToList();
                    // Paths that already contain tagged ids are cut at those ids by
                    // CollectShortRunIds instead of being split only by length.
                    if (commonSpecies.Any())
                    {
                        filteredTieredSystemsHostElementIds.AddRange(
                            CollectShortRunIds(ducts, pathIds, commonSpecies, settings, num)
                        );

                        continue;
                    }

                    double value3 = num;
                    double num2 = value3 / 4.0;
                    // Each length-bounded group keeps one curve chosen with a quarter of the limit
                    // as threshold. A group of one curve has nothing redundant and is skipped.
                    List<List<MEPCurve>> list2 = SplitCurvesByLength(ducts, num, settings);
                    foreach (List<MEPCurve> ducts2 in list2)
                    {
                        if (ducts2.Count <= 1)
                        {
                            continue;
                        }

                        Element selected = SelectBalancedCurve(ducts2, num2, settings);
                        filteredTieredSystemsHostElementIds.AddRange(
                            ducts2.Select(e => e.Id)
                                .Where(s => s != selected.Id));
                    }
                }
            }

            List<(LineOptions, List<Element>)> result =
                new List<(LineOptions, List<Element>)>();
            // The result has the same number of entries as the input, in the same order, with
            // excluded ids filtered out of each element list.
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
        /// <summary>
        /// Keys are the element ids converted from each GeometrySettings detail, and the value is
        /// the minimum Tolerance seen for that key. For example, tolerances 3 and 2 for one key
        /// leave 2. Groups whose settings are not GeometrySettings are ignored.
        /// </summary>
        public static Dictionary<ElementId, double> BuildMinimumSizeMap(
            this List<ElementGroup> groups
        )
        {
            Dictionary<ElementId, double> dictionary = new Dictionary<ElementId, double>();
            foreach (ElementGroup group in groups)
            {
                GeometrySettings geometrySettings = group.Settings as GeometrySettings;
                if (geometrySettings is null)
                {
                    continue;
                }

                double singleLimit = geometrySettings.Tolerance;

                ElementId key = ElementConverters.ToElementId(geometrySettings.Detail.x31e71640228bd994);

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
        /// <summary>
        /// Returns the names of top-level loaded link types that are placed exactly once. A type
        /// with a parent is nested and skipped, and a type placed twice drops out in the final
        /// filter.
        /// </summary>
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

                if (revitLinkType.GetParentId() != ElementId.InvalidElementId)
                {
                    continue;
                }

                string item2 = document.GetElement(item.GetTypeId())
                    .get_Parameter((BuiltInParameter)(-1002001)).AsString();
                // When the type parameter yields no name, the file name of the linked document's
                // path is used as the key instead.
                if (item2 == null)
                {
                    string a = item.GetLinkDocument().PathName;
                    if (a != null)
                    {
                        item2 = Path.GetFileName(a);
                    }
                }

                if (!dictionary.ContainsKey(item2))
                {
                    dictionary[item2] = new List<ElementId>();
                }

                dictionary[item2].Add(item.Id);
            }

            List<string> filenames = dictionary.Where(kvp => kvp.Value.Count == 1).Select(kvp => kvp.Key).ToList();

            return filenames;
        }
        /// <summary>
        /// The answer comes from the link's type element, not from the instance itself.
        /// </summary>
        public static bool IsNestedLinkInstance(this RevitLinkInstance linkInstance)
        {
            var revitLinkType =
                linkInstance.Document.GetElement(linkInstance.GetTypeId()) as RevitLinkType;

            return revitLinkType.IsNestedLink;
        }
        public static List<Document>
            GetLinkedDocumentsInView(this Document source, IExportSettings singleLinkDescription)
        {
            // Entry -1 of LinkElementIds holds the link instance ids considered for the view, and the indexer
            // throws when that key is absent.
            var linkIds = singleLinkDescription.Profile.LinkElementIds[-1L];

            // Only the link instances whose ids appear in that entry contribute documents, and the
            // host document is placed first.
            List<Document> documents = singleLinkDescription.LinksByName.Values
                .Where(s => linkIds.Contains(s.Id))
                .Select(s => s.GetLinkDocument())
                .ToList();

            documents.Insert(0, source);

            return documents;
        }
    }
}
