/*
 * Returns the ids of elements in a Revit document that meet one criterion: not in a given set,
 * numeric or unique ids, an element type, family and category names, a reflected .NET class, a
 * category code name, a model type, or a rule. Most methods take an optional ids set that narrows
 * the search. When it is null, the whole document is searched. Many methods build a
 * FilteredElementCollector over either scope, apply Revit filters and then in-memory predicates,
 * and warn the user through Logger with an empty result instead of throwing; a null document
 * yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.Contracts3;
using App.Graph;
using App.Graph2;
using App.Models4;
using Diagnostics;
using Loading;
using Mapping;
using Model;
using Model.Groups;
using Model.Ports;
using Options;
using Preferences;
using Resources;
using Shared.Codes;
using Text;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        public static IEnumerable<ElementId> GetElementIdsExcluding(this Document doc, IEnumerable<ElementId> givenIds, IEnumerable<ElementId> ids = null)
        {
            if (doc == null) return null;
            // An empty restriction can match nothing, so the method returns before building a
            // collector.
            if (ids != null && ids.Count() == 0) return new List<ElementId>();

            var ret = new HashSet<ElementId>(new FilteredElementCollector(doc).Excluding(givenIds.ToList()).ToElementIds());
            // Example: the document holds {1,2,3,4}, givenIds is {2} and ids is {3,4,5}; the
            // collector gives {1,3,4} and the intersection leaves {3,4}.
            if (ids != null) ret.IntersectWith(ids);

            return ret;
        }

        /// <summary>
        /// Sorts each entry of the loosely typed list into numeric ids (int, long, or a string that
        /// parses as Int64) or other strings, which go to the unique-id lookup. It then returns the
        /// union of both lookups, each narrowed by ids.
        /// </summary>
        public static IEnumerable<ElementId> GetElementIdsByIdsOrNames(this Document doc, IList stringyList, IEnumerable<ElementId> ids = null)
        {
            if (doc == null) return null;

            var ids64 = new List<long>();
            var str = new List<string>();

            if (stringyList != null && stringyList.Count > 0)
            {
                foreach (var obj in stringyList)
                {
                    // An int is not a long, so it falls through both later tests and is added only
                    // once. Entries of any other type, such as double, are dropped silently.
                    if (obj is int) ids64.Add((int)obj);
                    if (obj is long) ids64.Add((long)obj);
                    else if (obj is string)
                    {
                        var temp = (string)obj;
                        // Example: [12, "345", "abc"] gives ids64 {12, 345} and str {"abc"}.
                        if (Int64.TryParse(temp, out long temps)) ids64.Add(temps);
                        else str.Add(temp);
                    }
                }
            }
            else return ids;

            // Both lookups may return the same element, and the HashSet removes such duplicates.
            var ret = new HashSet<ElementId>();
            ret.UnionWith(GetElementIdsByLongIds(doc, ids64, ids));
            ret.UnionWith(GetElementIdsByUniqueIds(doc, str, ids));

            return ret;
        }

        public static IEnumerable<ElementId> GetElementIdsByTypeId(this Document doc, long id, IEnumerable<ElementId> ids = null)
        {
            if (doc == null) return null;
            if (ids != null && ids.Count() == 0) return new List<ElementId>();

            // The cast gives null both when the id names no element and when it names a non-type
            // element.
            var type = doc.GetElement(ElementConverters.ToElementId(id)) as ElementType;

            if (type == null)
            {
                Logger.WarnString2RevitUser(String.Format(StringTable.statusGetUnretrievableTypeById(), id));

                return new List<ElementId>(); // Don't break, weird but it could happen.
            }

            return GetElementIdsByElementType(doc, type, ids);
        }

        public static IEnumerable<ElementId> GetElementIdsByFamilyName(this Document doc, string typeName, string categoryName = null, bool isCaseSensitive = true, IEnumerable<ElementId> ids = null)
        {
            if (doc == null) return null;

            var ret = new List<ElementId>();

            // At least one of the two names is needed; with neither, nothing is looked up.
            if (String.IsNullOrEmpty(typeName) && String.IsNullOrEmpty(categoryName))
            {
                Logger.WarnString2RevitUser(StringTable.statusNothingPassedToTypeNameRetrieval());

                return ret;
            }

            // Types are found over the whole document (null scope); the ids restriction applies
            // only to the instances collected for each type.
            foreach (var typeId in GetTypeElementIds(doc, typeName, categoryName, isCaseSensitive, null))
            {
                var type = doc.GetElement(typeId) as ElementType;
                ret.AddRange(GetElementIdsByElementType(doc, type, ids));
            }

            return ret;
        }

        /// <summary>
        /// FamilySymbol instances are found with FamilyInstanceFilter. Other types are narrowed by
        /// class where GetMappedType yields one, otherwise to all non-type elements. Each candidate
        /// is then tested in memory with MatchesTypeId. Unlike its callers, this method does not
        /// check doc for null.
        /// </summary>
        public static IEnumerable<ElementId> GetElementIdsByElementType(this Document doc, ElementType rootType, IEnumerable<ElementId> ids = null)
        {
            var ret = new List<ElementId>();
            var fec = ids == null ? new FilteredElementCollector(doc) : new FilteredElementCollector(doc, ids.ToList());

            if (rootType is FamilySymbol)
            {
                ret.AddRange(fec.WherePasses(new FamilyInstanceFilter(doc, rootType.Id)).ToElementIds());
            }
            else
            {
                // Simplest way to get a type for filtering:
                var type = GetMappedType(rootType);

                // Fallback:
                if (type != null) fec = fec.OfClass(type);
                else fec = fec.WhereElementIsNotElementType();

                ret.AddRange(fec.Where(x => MatchesTypeId(rootType, x)).Select(x => x.Id));
            }

            return ret;
        }

        public static IEnumerable<ElementId> GetElementIdsByAssemblyType(this Document doc, string assemblyName, string qualifiedTypeName, IEnumerable<ElementId> ids = null)
        {
            if (doc == null || String.IsNullOrWhiteSpace(assemblyName) || String.IsNullOrWhiteSpace(qualifiedTypeName)) return null;

            var assembly = MetadataExtensions.FindLoadedAssembly(assemblyName);

            if (assembly == null)
            {
                Logger.WarnString2RevitUser(String.Format(StringTable.statusGetByUnretrievableAssembly(), assemblyName));

                return null;
            }

            // Revit's type retrieval functions are too smart for this.
            string pos = null;

            // The Revit API assembly needs the prefix from StringTable. For any other assembly pos
            // stays null, so GetType throws, the empty catch swallows it, and the name scan below
            // runs.
            if (assemblyName == StringTable.assemblyRevitAPIName())
            {
                // The StartsWith test keeps an already prefixed name from being prefixed twice.
                if (!qualifiedTypeName.StartsWith(StringTable.assemblyLastDot())) pos = StringTable.assemblyLastDot() + qualifiedTypeName;
                else pos = qualifiedTypeName;
            }

            Type type = null;

            try
            {
                type = assembly.GetType(pos, false, false);
            }
            catch { }

            if (type == null)
            {
                // The fallback compares each defined type's simple Name with the full given string
                // and takes the first match.
                foreach (var dt in assembly.DefinedTypes)
                {
                    if (dt.Name == qualifiedTypeName)
                    {
                        type = dt.AsType();

                        break;
                    }
                }
            }

            if (type == null)
            {
                Logger.WarnString2RevitUser(String.Format(StringTable.statusGetByUnretrievableType(), qualifiedTypeName));

                return new List<ElementId>(); // Don't break.
            }

            // The empty-scope check comes after type resolution, so an unresolvable assembly or
            // type is still reported to the user.
            if (ids != null && ids.Count() == 0) return new List<ElementId>();

            var fec = ids == null ? new FilteredElementCollector(doc) : new FilteredElementCollector(doc, ids.ToList());

            return fec.OfClass(type).ToElementIds();
        }

        public static IEnumerable<ElementId> GetElementIdsByCategoryName(this Document doc, string codename, bool isCaseSensitive = true, IEnumerable<ElementId> ids = null)
        {
            if (doc == null) return null;

            // ParseCategory returns BuiltInCategory.INVALID for a name it cannot map, which the
            // next test turns into a warning and an empty list.
            var bic = ParseCategory(codename, isCaseSensitive);

            if (bic == BuiltInCategory.INVALID)
            {
                Logger.WarnString2RevitUser(StringTable.statusGetByInvalidBic() + codename + StringTable.Text166()); // Handles INVALID
                return new List<ElementId>();
            }

            if (ids != null && ids.Count() == 0) return new List<ElementId>();

            var fec = ids == null ? new FilteredElementCollector(doc) : new FilteredElementCollector(doc, ids.ToList());
            
            return fec.OfCategory(bic).ToElementIds();
        }

        /// <summary>
        /// Validates the requested type in stages, each stage ending with a warning and an empty
        /// set. It collects elements of the mapped Revit classes and keeps those that pass
        /// MatchesTargetType. Some types then get extra filtering, and missing families are
        /// reported.
        /// </summary>
        public static IEnumerable<ElementId> GetElementIdsOfType(this Document doc, Type type, ConfigRoot tagModel, IEnumerable<ElementId> ids = null)
        {
            if (doc == null || type == null) return null;

            tagModel = ModelExtensions.EnsureRoot(tagModel);

            var ret = new HashSet<ElementId>();

            // Only types that implement IEntity are accepted.
            if (!typeof(IEntity).IsAssignableFrom(type))
            {
                Logger.WarnString2RevitUser(String.Format(StringTable.statusGetElementsUnsupportedType(), type));
                return ret;
            }

            if (
                type == typeof(StyleBinding) ||
                type == typeof(ISpan) ||
                type == typeof(TextValue) ||
                type == typeof(IEntity) ||
                type == typeof(EntityBase) ||
                type == typeof(Element2)
            )
            {
                Logger.WarnString2RevitUser(String.Format(StringTable.statusGetElementsNotYetImplementedType(), type));
                return ret;
            }

            if (typeof(AbstractTypeRule).IsAssignableFrom(type))
            {
                Logger.WarnString2RevitUser(StringTable.statusGetElementsFiltersUnsupported());
                return ret;
            }

            // Validation runs first, so an unsupported type is reported even when the scope is
            // empty.
            if (ids != null && ids.Count() == 0) return ret;

            var fec = ids == null ? new FilteredElementCollector(doc) : new FilteredElementCollector(doc, ids.ToList());

            // Shortcuts
            if (type == typeof(StyleInfo))
            {
                // The inverted ElementCategoryFilter keeps elements outside OST_SketchLines. Only
                // those that IsViewSpecificAnnotation accepts are returned, and the general path
                // below is skipped.
                ret.UnionWith(fec.WhereElementIsNotElementType().WherePasses(new ElementCategoryFilter(BuiltInCategory.OST_SketchLines, true)).Where(x => IsViewSpecificAnnotation(x)).Select(x => x.Id));
                
                return ret;
            }

            var subTypes = GetImplicitConversionTargets(type);

            if (subTypes == null || subTypes.Count() == 0)
            {
                Logger.WarnString2RevitUser(String.Format(StringTable.statusGetElementsFailedToGetTypes(), type));
                return ret;
            }

            var tagMode = MetadataExtensions.GetTypeCategory(type);

            // A Code0 result is replaced by Code4 before it is passed to MatchesTargetType.
            if (tagMode == CodeB.Code0)
            {
                tagMode = CodeB.Code4;
            }

            var filters = new List<ElementFilter>();
            var classFilterTypes = new List<Tuple<Type, Type>>();

            foreach (var subType in subTypes)
            {
                // Unmapped subtypes can be matched by class alone and share one OR filter. Mapped
                // ones need an OfClass on their base type plus an exact-type check per element.
                if (IsNotMappedType(subType)) filters.Add(new ElementClassFilter(subType));
                else classFilterTypes.Add(new Tuple<Type, Type>(subType, GetMappedBaseType(subType)));
            }

            // Filter to just the allowed types.
            if (filters.Count > 0) ret.UnionWith(fec.WherePasses(new LogicalOrFilter(filters)).ToElementIds());

            foreach (var classFilterType in classFilterTypes)
            {
                // A fresh collector is needed for each mapped type because Revit filters
                // accumulate on a collector, so reusing fec would keep the earlier class filter
                // applied.
                var classFec = ids == null ? new FilteredElementCollector(doc) : new FilteredElementCollector(doc, ids.ToList());
                ret.UnionWith(classFec.OfClass(classFilterType.Item2).Where(x => MatchesExactType(classFilterType, x)).Select(x => x.Id));
            }

            // Every candidate from both passes must also satisfy MatchesTargetType for the
            // requested type, tagModel and tagMode.
            ret = new HashSet<ElementId>(ret.Where(x => MatchesTargetType(doc, type, tagModel, tagMode, x)));

            if (type == typeof(Document2) || type == typeof(Order)) ret = new HashSet<ElementId>(PointTransforms.FilterForHostCategoryGate(ret, doc));
            if (subTypes.Any(x => IsWallType(x))) ret = PointTransforms.FilterLoadedFamilyInstancesForIsTaggableUsingModelTag(ret, doc);

            // Sometimes we want another round of filtering.
            if (type == typeof(RefundRecord)) ret = PointTransforms.FilterForAreaSchemePresent(ret, doc);

            // Missing families are reported for the type whether or not any ids were found.
            FamilyLoaderExtensions.ReportMissingFamilies(type, doc, tagModel.Templates);

            return ret;
        }

        /// <summary>
        /// With a graph-node resource whose parent is an OptionalFlag, elements are grouped by
        /// filter and the groups are flattened into ids. Otherwise each element is kept if Evaluate
        /// accepts it against the model. The result is always a new list, unless doc or
        /// model.Resource is null, which returns null.
        /// </summary>
        public static List<ElementId> GetElementIdsByRule(this Document doc, ResourceHolder model, CodeB code, ConfigRoot tagModel = null, IEnumerable<ElementId> ids = null)
        {
            if (doc == null || model?.Resource == null) return null;
            if (ids != null && !ids.Any()) return new List<ElementId>();

            var fec = ids == null ? new FilteredElementCollector(doc) : new FilteredElementCollector(doc, ids.ToList());

            // Every element is either a type or not, so this OR filter passes everything in scope.
            // It is needed because a collector must have a filter before it can be iterated.
            var modelsRaw = fec.WherePasses(
                new LogicalOrFilter(
                    new ElementIsElementTypeFilter(),
                    new ElementIsElementTypeFilter(inverted: true)
                    )).ToList();

            if (model.Resource is IGraphNode node && node.Parent is OptionalFlag)
            {
                var dictionary = GroupElementsByFilter(node, modelsRaw, code, tagModel);

                return dictionary.SelectMany(DelegateCache.SharedInstance.GetGroupElements).Select(x => x.Id).ToList();
            }

            return modelsRaw.Where(x => Evaluate(x, model)).Select(x => x.Id).ToList();
        }

        /// <summary>
        /// Maps every element to the filter group of its dynamic type. Elements with no dynamic
        /// type, and types without a template entry, stay under the original node. A type with
        /// template entries gets a ListNode holding the node plus one clone per derived flag.
        /// </summary>
        private static Dictionary<FilterItem, List<Element>> GroupElementsByFilter(IGraphNode node, IEnumerable<Element> allModels, CodeB code, ConfigRoot tagModel)
        {
            var key = ((OptionalFlag)node.Parent).Key;
            // Elements for which GetDynamicType returns null are skipped in the loop below and
            // collected under node at the end.
            var modelsByPriority = allModels.ToDictionary(x => x, x => GetDynamicType(x, code));
            var resultsIntermediate = new Dictionary<Type, FilterItem>();

            foreach (var elementType in modelsByPriority.Values.Distinct())
            {
                if (elementType == null) continue;
                FilterItem group = node;
                var templates = tagModel?.Templates;
                // Without templates or a matching entry, group stays the original node.
                var entries = templates == null ? null : MetadataExtensions.FindEntryByType(templates, elementType);

                if (entries != null)
                {
                    var flags = new List<OptionalFlag>();
                    // Flags come from two kinds of entries matched against the parent's key:
                    // first-kind entries give text rules and second-kind entries give text rules
                    // with a flag.
                    flags.AddRange(entries.Entries.Where(x => IsFirstKindMatch(key, x)).SelectMany(x => DelegateCache.SharedInstance.GetTextValues(x)).Select(x => DelegateCache.SharedInstance.CreateTextRule(x)));
                    flags.AddRange(entries.Entries.Where(x => IsSecondKindMatch(key, x)).SelectMany(x => DelegateCache.SharedInstance.GetTextValuesSecond(x)).ToList().Select(x => DelegateCache.SharedInstance.CreateTextRuleWithFlag(x)));

                    // Create the hirearchical structure.
                    var results = new List<FilterItem>() { node };

                    foreach (var flag in flags)
                    {
                        // Each flag gets a deep clone, so setting Parent does not change the
                        // shared node that heads the results list.
                        var newNode = Cloner.DeepClone<IGraphNode>(node);
                        newNode.Parent = flag;
                        results.Add(newNode);
                    }

                    group = new ListNode()
                    {
                        Nodes = results
                    };
                }

                resultsIntermediate[elementType] = group;
            }

            var ret = new Dictionary<FilterItem, List<Element>>();

            foreach (var result in resultsIntermediate)
            {
                // Collects the elements whose dynamic type is the current key.
                var innerResult = modelsByPriority.Where(x => x.Value == result.Key).Select(x => x.Key).ToList();
                // Several types can map to the same group. Example: types A and B without template
                // entries both map to node, so B's elements are appended to the list created for
                // A.
                var correspondingKey = ret.Keys.FirstOrDefault(x => x.Equals(result.Value));

                if (correspondingKey == null) ret[result.Value] = new List<Element>();
                ret[result.Value].AddRange(innerResult);
            }

            if (!ret.ContainsKey(node)) ret[node] = new List<Element>();
            // Elements without a dynamic type always end up under node, and the check above
            // creates that bucket if no type mapped to node.
            ret[node].AddRange(modelsByPriority.Where(x => x.Value == null).Select(x => x.Key));

            return ret;
        }
    }
}
