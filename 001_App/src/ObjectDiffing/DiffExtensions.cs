/*
 * Static extension helpers that compare two lists of column headers and report the differences as
 * change records, build column schemas from lists of objects, gather reflected methods and types
 * through Cloner and ReflectionHelpers, rank ImageItem entries by keyword and by type fit, read
 * install details from the registry and load descriptor files. DiffLists first pairs old and new
 * headers with MatchUniqueItems. It then walks the old list against a working copy of the new one,
 * adjusting that copy as it goes, and emits records for unpaired, changed and moved headers.
 * FormatChange turns those records into text through dynamic overload dispatch. BuildSchema groups
 * objects by runtime type, and its CollectColumns overloads fill a shared map from column name to
 * observed types. GetTempFilePath keeps its first result in a static field that later calls reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using App.Attributes;
using App.Catalog;
using App.Contracts3;
using App.Models.Mapping;
using App.Queries;
using App.Serialization;
using App.Settings2;
using Diagnostics;
using Microsoft.Win32;
using Models5;
using Reflection.Documentation;
using Repositories;
using Resources;
using TypeFilter = App.Queries.TypeFilter;

namespace ObjectDiffing
{
    /// <summary>
    /// Stateless apart from the cached temp file path, so every method can be called in any order.
    /// </summary>
    public static class DiffExtensions
    {
        /// <summary>
        /// Order-sensitive comparison: the counts must be equal and each pair at the same index
        /// must have the same Description. For example, [A,B] against [B,A] gives false, and two
        /// empty lists give true.
        /// </summary>
        public static bool AllNamesMatch(this List<ColumnSpec> first, List<ColumnSpec> second)
        {
            if (first.Count != second.Count) return false;
            return first.Zip(second, (f, s) => f.Description == s.Description).All(b => b);
        }

        /// <summary>
        /// True when every column in second has some property in first with the same name and
        /// exactly the same type, with no assignability. Order and extra properties are ignored,
        /// and an empty second list gives true.
        /// </summary>
        public static bool AllNamesMatch(this List<PropertyInfo> first, List<ColumnSpec> second)
        {
            return second.All(column =>
            {
                return first.Exists(property =>
                {
                    return property.Name == column.Description && property.PropertyType == column.TargetType;
                });
            });
        }

        /// <summary>
        /// With include set, only Required headers on both sides take part. Null input on either
        /// side yields an empty list.
        /// </summary>
        public static List<IFilterable> DiffLists(this List<ColumnSpec> oldHeaders, List<ColumnSpec> newHeaders, bool include = true)
        {
            var list = new List<IFilterable>();
            if (oldHeaders == null || newHeaders == null) return list;

            // nm is a working copy of the new headers. It is reshaped during the walk so that its
            // positions mirror the old list, which keeps IndexOf below consistent with changes
            // already reported.
            List<ColumnSpec> nm = include ? newHeaders.Where(nf => nf.Required).ToList() : newHeaders.ToList();
            List<ColumnSpec> nl = include ? oldHeaders.Where(nf => nf.Required).ToList() : oldHeaders.ToList();
            // relations maps each paired old header to its new partner. The out lists hold what
            // could not be paired.
            var relations = nl.MatchUniqueItems(nm, out var unmatchedOld, out var unmatchedNew);

            // A header present only in the new list gets a HeaderRow and leaves nm, so the
            // remaining nm indices line up with positions in nl.
            foreach (var newHeader in unmatchedNew)
            {
                list.Add(new HeaderRow()
                {
                    Description = newHeader.Description, Header = newHeader
                });
                nm.Remove(newHeader);
            }

            // Walks the old list by position. Each step leaves nm[0..i] aligned with nl[0..i].
            for (int i = 0; i < nl.Count; i++)
            {
                var currentHeader = nl[i];
                // An old header with no partner gets a ColumnRef carrying its old index. It is
                // also inserted into nm at i so that later positions still line up.
                if (!relations.ContainsKey(currentHeader))
                {
                    list.Add(new ColumnRef()
                    {
                        Index = i,
                        Description = currentHeader.Description,
                        Column = currentHeader
                    });
                    nm.Insert(i, currentHeader);
                    continue;
                }
                // A paired header whose type, caption or description differs yields a RangeSpec
                // with the old header as Start and the new one as End. Such a header may also get
                // a move record below.
                var binded = relations[currentHeader];
                if (currentHeader.TargetType != binded.TargetType || currentHeader.Caption != binded.Caption || currentHeader.Description != binded.Description)
                {
                    list.Add(new RangeSpec()
                    {
                        Description = binded.Description,
                        Start = currentHeader,
                        End = binded
                    });
                }

                // If the partner sits elsewhere in nm, a CellRef is recorded and nm is reordered.
                // Example: old [A,B] and new [B,A], both paired. At i=0, A's partner is at 1, so a
                // CellRef with Position 0 is recorded and nm becomes [A,B]. At i=1 nothing is
                // recorded, so a swap yields one move.
                var bindedIndex = nm.IndexOf(binded);
                if (bindedIndex != i)
                {
                    list.Add(new CellRef()
                    {
                        Position = i,
                        Description = binded.Description,
                        Cell = currentHeader
                    });
                    nm.Move(bindedIndex, i);
                }
            }
            return list;
        }

        /// <summary>
        /// Removes the item and reinserts it at targetIndex. If the list became too short, it is
        /// padded with blank ColumnSpec entries and the item is appended. Example: with three
        /// items, moving index 0 to 5 leaves two, adds three blanks, then places the item at index
        /// 5.
        /// </summary>
        private static void Move(this List<ColumnSpec> header, int indexToMove, int targetIndex)
        {
            var valH = header[indexToMove];
            header.RemoveAt(indexToMove);
            if (header.Count >= targetIndex)
                header.Insert(targetIndex, valH);
            else
            {
                while (header.Count < targetIndex)
                    header.Add(new ColumnSpec());
                header.Add(valH);
            }
        }

        /// <summary>
        /// The rank comes from Cloner's type entry for the header's TargetType.
        /// </summary>
        public static int GetTypeRank(this ColumnSpec header)
        {
            return Cloner.GetTypeEntry(header.TargetType).Rank;
        }

        /// <summary>
        /// The keyword is trimmed, lowercased and split on single spaces. An empty keyword returns
        /// an empty list unless getAll is set. Each item scores Scale times its keyword score, and
        /// items scoring zero or less are dropped. The rest are sorted by score descending, then by
        /// Label, and the first maxFound are kept.
        /// </summary>
        public static List<ImageItem> SearchRanked(this List<ImageItem> items, string keyword, int maxFound = 20, bool getAll = false)
        {
            var nootnoot = keyword.Trim().ToLower();
            // Repeated spaces produce empty words. An empty word is contained in every string, so
            // it passes the filter in ScoreByKeywords and also earns the partial-match bonuses
            // there.
            var searchWords = nootnoot.Split(' ');

            var results = new List<ImageItem>();

            if (getAll || nootnoot.Length > 0)
                results = items.Select(t =>
                {
                    double score = t.Scale * t.ScoreByKeywords(searchWords);
                    return new Tuple<ImageItem, double>(t, score);
                }).Where(tuple => tuple.Item2 > 0)
                .OrderByDescending(tuple => tuple.Item2)
                .ThenBy(tuple => tuple.Item1.Label)
                .Take(maxFound).Select(tuple => tuple.Item1).ToList();

            return results;
        }

        /// <summary>
        /// Scans the subkeys of a root path under HKEY_LOCAL_MACHINE and takes the first whose
        /// product-name value equals the expected product name. A subkey that throws while being
        /// opened or read is skipped.
        /// </summary>
        public static ReportFields ReadInstallInfo()
        {
            var rootPath = StringTable.RegistryRootPath();

            var registry = Registry.LocalMachine.OpenSubKey(rootPath);
            var subKeyNames = registry.GetSubKeyNames();
            RegistryKey registryKey = null;

            foreach (var subKeyName in subKeyNames)
            {
                try
                {
                    var path = rootPath + StringTable.Text006() + subKeyName;
                    registry = Registry.LocalMachine.OpenSubKey(path);
                    var productName = registry.GetValue(StringTable.ProductNameKey());
                    if (productName != null && productName.ToString() == StringTable.ProductName())
                    {
                        registryKey = registry;
                        break;
                    }
                }
                catch (Exception)
                {
                }
            }

            // Both fields start with the same default string and keep it if the reads below fail.
            // That includes the case where no subkey matched, because registryKey is then null and
            // the call throws into the empty catch.
            var title = StringTable.Text010();
            var installDate = StringTable.Text010();

            try
            {
                title = registryKey.GetValue(StringTable.TitleKey()).ToString();
            }
            catch
            {
            }

            try
            {
                installDate = registryKey.GetValue(StringTable.DateKey()).ToString();
            }
            catch
            {
            }

            // An empty title is replaced by Cloner's fallback title.
            if (String.IsNullOrEmpty(title)) title = Cloner.GetFallbackTitle();

            // The stored date is parsed with the invariant culture and a fixed input format, then
            // reformatted. If parsing fails, TryParseExact leaves DateTime.MinValue, which is what
            // gets formatted.
            if (!String.IsNullOrEmpty(installDate))
            {
                DateTime.TryParseExact(installDate, StringTable.DateInputFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateTime);
                installDate = dateTime.ToString(StringTable.DateOutputFormat());
            }
            else
                installDate = StringTable.UnknownDate();

            // The install date goes into Author, the version into Tag and Subject, the language
            // into Notes, and the names of the loaded assemblies, sorted, into Labels2.
            return new ReportFields()
            {
                Title = title,
                Author = installDate,
                Tag = Cloner.GetVersion(),
                Notes = Cloner.GetLanguage(null),
                Labels2 = Cloner.GetLoadedAssemblies().Select(agr => agr.GetName().Name).OrderBy(s => s).ToList(),
                Subject = StringTable.SubjectPrefix() + Cloner.GetVersion()
            };
        }

        /// <summary>
        /// Only ReflectionHelpers.IsIncludable decides membership here. The exclusion and
        /// export-marker checks used by the methods below are not applied.
        /// </summary>
        public static IEnumerable<MethodBase> GetEntityMethods()
        {
            return Cloner.GetAllPublicStaticMethods()
                .Where(mi => ReflectionHelpers.IsIncludable(mi));
        }

        /// <summary>
        /// The next five queries share one filter: public static methods that are not excluded,
        /// carry no export marker, and are declared by a class whose simple name equals a given
        /// table string. Only Name is compared, so same-named classes in other namespaces also
        /// match.
        /// </summary>
        public static IEnumerable<MethodBase> GetCommandMethods()
        {
            return Cloner.GetAllPublicStaticMethods().Where(
                mi => !ReflectionHelpers.IsExcluded(mi) && !ReflectionHelpers.HasExportMarker(mi) && mi.DeclaringType.Name == StringTable.Text171()
            );
        }

        /// <summary>
        /// Same filter as GetCommandMethods, with a different declaring class name.
        /// </summary>
        public static IEnumerable<MethodBase> GetQueryMethods()
        {
            return Cloner.GetAllPublicStaticMethods().Where(
                mi => !ReflectionHelpers.IsExcluded(mi) && !ReflectionHelpers.HasExportMarker(mi) && mi.DeclaringType.Name == StringTable.GetCachedText470()
            );
        }

        /// <summary>
        /// Same filter as GetCommandMethods, with a different declaring class name.
        /// </summary>
        public static IEnumerable<MethodBase> GetEventMethods()
        {
            return Cloner.GetAllPublicStaticMethods().Where(
                mi => !ReflectionHelpers.IsExcluded(mi) && !ReflectionHelpers.HasExportMarker(mi) && mi.DeclaringType.Name == StringTable.GetCachedText471()
            );
        }

        /// <summary>
        /// Same filter as GetCommandMethods, with a different declaring class name.
        /// </summary>
        public static IEnumerable<MethodBase> GetHandlerMethods()
        {
            return Cloner.GetAllPublicStaticMethods().Where(
                mi => !ReflectionHelpers.IsExcluded(mi) && !ReflectionHelpers.HasExportMarker(mi) && mi.DeclaringType.Name == StringTable.GetCachedText472()
            );
        }

        /// <summary>
        /// Same filter as GetCommandMethods, with a different declaring class name.
        /// </summary>
        public static IEnumerable<MethodBase> GetFactoryMethods()
        {
            return Cloner.GetAllPublicStaticMethods().Where(
                mi => !ReflectionHelpers.IsExcluded(mi) && !ReflectionHelpers.HasExportMarker(mi) && mi.DeclaringType.Name == StringTable.GetCachedText473()
            );
        }

        /// <summary>
        /// IsSubclassOf also admits indirect subclasses. GetConstructors without flags returns
        /// public instance constructors only.
        /// </summary>
        public static IEnumerable<MethodBase> GetSubclassConstructors()
        {
            return Cloner.GetAllTypes().Where(t => t.IsSubclassOf(typeof(EntityRepositoryBase)))
                .SelectMany(t => t.GetConstructors()).Where(
                mi => !ReflectionHelpers.IsExcluded(mi) &&
                      !ReflectionHelpers.HasExportMarker(mi)
            );
        }

        /// <summary>
        /// Methods of the same class as GetCommandMethods whose return type is ConfigBase or
        /// derived from it, ordered by name. Unlike that query, IsExcluded is not checked here.
        /// </summary>
        public static IEnumerable<MethodBase> GetSortedReturningMethods()
        {
            return Cloner.GetAllPublicStaticMethods().Where(
                mi => mi.DeclaringType.Name == StringTable.Text171() && typeof(ConfigBase).IsAssignableFrom(mi.ReturnType) && !ReflectionHelpers.HasExportMarker(mi)
            ).OrderBy(mi => mi.Name);
        }

        /// <summary>
        /// Concrete, non-enum ConfigBase types in which no public constructor takes parameters. A
        /// type with no public constructor at all also passes, since the count is then zero.
        /// </summary>
        public static IEnumerable<Type> GetCandidateTypes()
        {
            return Cloner.GetAllTypes().Where(t => t != null && !ReflectionHelpers.IsExcluded(t) && !ReflectionHelpers.HasExportMarker(t) && !t.IsEnum && !t.IsAbstract)
                .Where(t => typeof(ConfigBase).IsAssignableFrom(t) && t.GetConstructors().Count(ci => ci.GetParameters().Length > 0) == 0);
        }

        /// <summary>
        /// Appends fourteen built-in types to Cloner's full and extra type lists before filtering.
        /// Duplicates between the sources are not removed.
        /// </summary>
        public static IEnumerable<Type> GetPrimitiveAndCandidateTypes()
        {
            var i = Cloner.GetAllTypes().Concat(Cloner.GetExtraTypes());
            var tt = new List<Type>();

            tt.Add(typeof(Type));
            tt.Add(typeof(Enum));
            tt.Add(typeof(object));
            tt.Add(typeof(bool));
            tt.Add(typeof(byte));
            tt.Add(typeof(char));
            tt.Add(typeof(string));
            tt.Add(typeof(float));
            tt.Add(typeof(double));
            tt.Add(typeof(decimal));
            tt.Add(typeof(short));
            tt.Add(typeof(int));
            tt.Add(typeof(long));
            tt.Add(typeof(DateTime));
            return i.Concat(tt).Where(t => !ReflectionHelpers.IsExcluded(t) && !ReflectionHelpers.HasExportMarker(t));
        }

        /// <summary>
        /// Same shape as GetCandidateTypes, but it requires ReflectionHelpers.IsDocumentable
        /// instead of assignability to ConfigBase.
        /// </summary>
        public static IEnumerable<Type> GetInstantiableTypes()
        {
            return Cloner.GetAllTypes()
                .Where(t => t != null && !ReflectionHelpers.IsExcluded(t) && !ReflectionHelpers.HasExportMarker(t) && ReflectionHelpers.IsDocumentable(t) && !t.IsEnum && !t.IsAbstract)
                .Where(t => t.GetConstructors().Count(ci => ci.GetParameters().Length > 0) == 0);
        }

        public static IEnumerable<Type> GetPublicTypes()
        {
            return Cloner.GetExportedTypes().Where(t => !ReflectionHelpers.IsExcluded(t) && !ReflectionHelpers.HasExportMarker(t));
        }

        public static List<string> GetKeyNames()
        {
            return FileIndex.ListFileNames().ToList();
        }

        public static List<MethodBase> GetAllMethods()
        {
            return Cloner.GetMethodBases();
        }

        /// <summary>
        /// Pairs items in two passes. Each pairing removes both items from the out lists, so every
        /// target is used at most once. The out lists end up holding the items left unpaired on
        /// each side.
        /// </summary>
        public static Dictionary<ColumnSpec, ColumnSpec> MatchUniqueItems(this List<ColumnSpec> crossList, List<ColumnSpec> targetList, out List<ColumnSpec> outputCrossList, out List<ColumnSpec> outputTargetList)
        {
            outputCrossList = crossList.ToList();
            outputTargetList = targetList.ToList();

            var matches = new Dictionary<ColumnSpec, ColumnSpec>();

            // If either list is empty, the result is an empty map and the out lists are full
            // copies.
            if (!(crossList.Count <= 0 || targetList.Count <= 0))
            {
                // The first pass works from a snapshot because outputCrossList shrinks inside the
                // loop. Each item takes the first remaining target whose Description or alias
                // equals its Description.
                var pending = outputCrossList.ToList();
                foreach (var item in pending)
                {
                    var match = outputTargetList.Find(other => other.HasKey(item.Description));
                    if (match == null) continue;
                    matches[item] = match;
                    outputCrossList.Remove(item);
                    outputTargetList.Remove(match);
                }

                // The second pass pairs by type only when the type is unique among the remaining
                // items on both sides. Example: cross {x:int} with target {z:int, w:int} finds two
                // int targets and pairs nothing, while cross {x:int} with target {z:int} pairs x
                // with z.
                pending = outputCrossList.ToList();

                foreach (var candidate in pending)
                {
                    var list = outputTargetList.FindAll(other => other.TargetType == candidate.TargetType);
                    if (list.Count != 1) continue;

                    var match = list[0];
                    var list2 = outputCrossList.FindAll(other => other.TargetType == match.TargetType);
                    if (list2.Count != 1) continue;
                    matches[candidate] = match;
                    outputCrossList.Remove(candidate);
                    outputTargetList.Remove(match);
                }
            }
            return matches;
        }

        /// <summary>
        /// A direct Description match wins. Otherwise only the first NameList in the header's
        /// Collection is searched for an alias.
        /// </summary>
        private static bool HasKey(this ColumnSpec header, string key)
        {
            if (header.Description == key)
                return true;
            var nameList = header.Collection.OfType<NameList>().FirstOrDefault();
            return nameList != null && nameList.Names.Contains(key);
        }

        /// <summary>
        /// Null entries are dropped before grouping, so a list holding only nulls gives zero groups
        /// and an empty schema. One runtime type uses the single-group path, and several types are
        /// merged.
        /// </summary>
        public static List<ColumnSpec> BuildSchema(List<object> objs)
        {
            if (objs.Count == 0) return new List<ColumnSpec>();

            var groupedData = objs.Where(x => x != null)
                .GroupBy(x => x.GetType());

            var groupCount = groupedData.Count();
            switch (groupCount)
            {
                case 0: return new List<ColumnSpec>();
                case 1: return BuildSchemaForGroup(groupedData.First());
                default:
                    return BuildMergedSchema(groupedData);
            }
        }

        /// <summary>
        /// Dictionaries and ColumnSource objects take their columns from their contents, so even a
        /// single group of them goes through the merged path. Any other type yields one column per
        /// public property, captioned with its documentation.
        /// </summary>
        private static List<ColumnSpec> BuildSchemaForGroup(IGrouping<Type, object> grp)
        {
            return typeof(IDictionary).IsAssignableFrom(grp.Key) || typeof(ColumnSource).IsAssignableFrom(grp.Key)
                ? BuildMergedSchema(new List<IGrouping<Type, object>>() { grp })
                : grp.Key.GetProperties().Select(p => new ColumnSpec() { Description = p.Name, TargetType = p.PropertyType, Caption = ReflectionHelpers.GetObjectDocumentation(p), Alignment = Phase2.Pause }).ToList();
        }

        /// <summary>
        /// Each column name collects every type observed for it across all groups.
        /// </summary>
        private static List<ColumnSpec> BuildMergedSchema(IEnumerable<IGrouping<Type, object>> groups)
        {
            var columnTypes = new Dictionary<string, List<Type>>();
            var columnLabels = new Dictionary<string, string>();

            foreach (var group in groups)
            {
                if (typeof(IDictionary).IsAssignableFrom(group.Key))
                    CollectColumns(group.Cast<IDictionary>(), ref columnTypes);
                else if (typeof(ColumnSource).IsAssignableFrom(group.Key))
                    CollectColumns(group.Cast<ColumnSource>(), ref columnTypes, ref columnLabels);
                else CollectColumns(group.Key, ref columnTypes);
            }

            var columns = new List<ColumnSpec>();

            foreach (var keyValuePair in columnTypes)
            {
                var itemTypes = keyValuePair.Value.Distinct();

                // More than one distinct observed type widens the column to object. Example: "Age"
                // seen as int and as long becomes object. A name with no observed types, such as a
                // key whose values were all null, also falls back to object below.
                var propType = itemTypes.Count() > 1 ? typeof(object) : itemTypes.FirstOrDefault();

                // Labels gathered from ColumnSource objects take precedence. Otherwise the caption
                // is the documentation of the chosen type.
                var label = columnLabels.ContainsKey(keyValuePair.Key)
                    ? columnLabels[keyValuePair.Key]
                    : ReflectionHelpers.GetObjectDocumentation(propType);

                columns.Add(new ColumnSpec
                {
                    TargetType = propType ?? typeof(object),
                    Caption = label,
                    Description = keyValuePair.Key,
                    Alignment = Phase2.Pause
                });
            }

            return columns;
        }

        /// <summary>
        /// Only dictionary types with exactly two generic arguments contribute, so a non-generic
        /// dictionary adds nothing.
        /// </summary>
        private static void CollectColumns(IEnumerable<IDictionary> dictionaries, ref Dictionary<string, List<Type>> dndTypes)
        {
            foreach (var dictionary in dictionaries)
            {
                var genericTypes = dictionary.GetType().GetGenericArguments();
                if (genericTypes.Length != 2) continue;

                // String keys become columns directly. A null value records no type for that key.
                if (genericTypes[0] == typeof(string))
                {
                    foreach (var key in dictionary.Keys.OfType<string>())
                    {
                        if (key != null & !dndTypes.ContainsKey(key)) dndTypes[key] = new List<Type>();
                        if (dictionary[key] != null) dndTypes[key].Add(dictionary[key].GetType());
                    }
                }
                else if (genericTypes[0].IsEnum)
                {
                    foreach (var key in dictionary.Keys.OfType<Enum>())
                    {
                        var keyName = MemberExtensions.ConvertToString(key, false);
                        if (key != null & !dndTypes.ContainsKey(keyName)) dndTypes[keyName] = new List<Type>();
                        if (dictionary[key] != null) dndTypes[keyName].Add(dictionary[key].GetType());
                    }
                }
                else
                {
                    dndTypes[StringTable.KeysColumnName()] = new List<Type>() { typeof(List<>).MakeGenericType(genericTypes[0]) };
                    dndTypes[StringTable.ValuesColumnName()] = new List<Type>() { typeof(List<>).MakeGenericType(genericTypes[1]) };
                }
            }
        }

        /// <summary>
        /// When a name is seen more than once, its label is set only the first time, so the first
        /// source wins.
        /// </summary>
        private static void CollectColumns(IEnumerable<ColumnSource> sources, ref Dictionary<string, List<Type>> dndTypes, ref Dictionary<string, string> dndLabels)
        {
            foreach (var source in sources)
            {
                switch (source)
                {
                    // A DynamicSource supplies its columns by invoking a named method through
                    // Logger.TryInvoke. Only a List<ColumnMapping> result is used: each mapping's
                    // Key becomes a column with Alias as its label, and its ValueType is cast to
                    // Type.
                    case DynamicSource _:
                        if (Logger.TryInvoke(source, StringTable.CachedString1070(), new object[0], out var result) &&
                            result is List<ColumnMapping> mappings)
                            foreach (var mapping in mappings)
                            {
                                if (!dndTypes.ContainsKey(mapping.Key))
                                {
                                    dndTypes[mapping.Key] = new List<Type>();
                                    dndLabels[mapping.Key] = mapping.Alias;
                                }
                                dndTypes[mapping.Key].Add((Type)mapping.ValueType);
                            }
                        break;
                    default:
                        // For other sources, each public property of the runtime type is
                        // inspected.
                        foreach (PropertyInfo pi in source.GetType().GetProperties())
                        {
                            // A property carrying SkipAttribute whose type is a dictionary with
                            // enum keys is expanded into one column per enum key, in enum order,
                            // instead of one column for the property itself.
                            if (pi.GetCustomAttribute<SkipAttribute>() != null && typeof(IDictionary).IsAssignableFrom(pi.PropertyType) && pi.PropertyType.GenericTypeArguments.First().IsEnum)
                            {
                                var dict = pi.GetValue(source) as IDictionary;
                                var entry = pi.GetCustomAttribute<SchemaEntryBase>();
                                var tt = entry == null ? null : ReflectionHelpers.GetInstanceDocumentation(entry);
                                // The label suffix comes from the property's SchemaEntryBase
                                // attribute, or, when that is missing or has no documentation,
                                // from the documentation of the dictionary's value type.
                                if (String.IsNullOrEmpty(tt)) tt = ReflectionHelpers.GetTypeDocumentation(dict.GetType().GenericTypeArguments[1]);

                                foreach (var kp in dict.Keys.OfType<Enum>().OrderBy(e => e))
                                {
                                    var keyName = MemberExtensions.ConvertToString(kp, false);

                                    if (kp != null & !dndTypes.ContainsKey(keyName))
                                    {
                                        dndTypes[keyName] = new List<Type>();
                                        dndLabels[keyName] = ReflectionHelpers.GetObjectDocumentation(kp) + StringTable.Text065() + tt;
                                    }
                                    if (dict[kp] != null) dndTypes[keyName].Add(dict[kp].GetType());
                                }
                            }
                            else
                            {
                                // Any other property becomes a single column labelled with its
                                // member documentation.
                                if (!dndTypes.ContainsKey(pi.Name))
                                {
                                    dndTypes[pi.Name] = new List<Type>();
                                    dndLabels[pi.Name] = ReflectionHelpers.GetMemberDocumentation(pi, true);
                                }

                                dndTypes[pi.Name].Add(pi.PropertyType);
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Indexers are skipped because their getter takes parameters. No labels are gathered here,
        /// so captions later come from type documentation.
        /// </summary>
        private static void CollectColumns(Type type, ref Dictionary<string, List<Type>> dndTypes)
        {
            foreach (var pi in type.GetProperties().Where(pi => pi.CanRead && pi.GetMethod.GetParameters().Length == 0))
                if (dndTypes.ContainsKey(pi.Name)) dndTypes[pi.Name].Add(pi.PropertyType);
                else dndTypes[pi.Name] = new List<Type>() { pi.PropertyType };
        }

        /// <summary>
        /// Maps a position in the full header list to that header's position among the Required
        /// headers, using the == operator. Example: for [A required, B not, C required], index 2
        /// gives 1 and index 1 gives -1. An out-of-range index also gives -1.
        /// </summary>
        public static int IndexOfVisibleItem(this List<ColumnSpec> headers, int index)
        {
            if (index < 0 || index >= headers.Count)
                return -1;
            var selectedHeader = headers[index];
            var items = headers.Where(header => header.Required).ToList();
            var i = items.FindIndex((ms) => ms == selectedHeader);

            return i;
        }

        /// <summary>
        /// The namespace must have exactly three dot-separated parts, and the third names the
        /// descriptor. Example: "A.B.C" loads "C". Anything else is logged and returns null.
        /// </summary>
        public static Command LoadDescriptorForType(this Type type)
        {
            if (type == null)
            {
                Logger.Error(StringTable.NullTypeMessage());
                return null;
            }

            var parts = type.Namespace.Split('.');
            if (parts.Length != 3)
            {
                Logger.Error(StringTable.InvalidNamespaceMessage());
                return null;
            }

            var facName = parts[2];

            return LoadDescriptorFile(facName);
        }

        /// <summary>
        /// Looks for the file named by the descriptor in the descriptor directory. A missing file
        /// logs a warning, and a read failure or content that does not parse to a Command logs an
        /// error. Each of these returns null, so callers must handle null.
        /// </summary>
        public static Command LoadDescriptorFile(string facName)
        {
            var sourcePath = Path.Combine(StringTable.DescriptorDirectory(), facName + StringTable.DescriptorExtension());
            if (!File.Exists(sourcePath))
            {
                Logger.Warn(StringTable.MissingDescriptorPrefix() + facName + StringTable.Text166());
                return null;
            }

            var content = StringTable.Text010();

            try
            {
                content = File.ReadAllText(sourcePath);
            }
            catch
            {
                Logger.Error(StringTable.ReadFailedPrefix() + sourcePath + StringTable.ReadFailedSuffix());
                return null;
            }

            var od = BsonExtensions.ParseJson(content);

            if (od is Command t) return t;
            Logger.Error(StringTable.DecodeFailedPrefix() + sourcePath + StringTable.DecodeFailedSuffix());
            return null;
        }

        /// <summary>
        /// Resolves the header's TargetType through Cloner's type entry.
        /// </summary>
        public static Type GetClrType(this ColumnSpec whatever)
        {
            return Cloner.GetTypeEntry(whatever.TargetType).ResolvedType;
        }

        /// <summary>
        /// The dynamic cast defers overload choice to run time. ColumnRef, CellRef, HeaderRow and
        /// RangeSpec records reach their own formatter, and any other IFilterable falls back to
        /// ToString.
        /// </summary>
        public static string FormatChange(this IFilterable change)
        {
            return DescribeChange((dynamic)change);
        }

        /// <summary>
        /// DiffLists creates this record for an old header with no partner. It is worded with the
        /// added suffix.
        /// </summary>
        private static string DescribeChange(ColumnRef added)
        {
            if (added != null) return StringTable.ChangeLabelPrefix() + added.Description + StringTable.AddedSuffix();
            return StringTable.NothingAdded();
        }

        /// <summary>
        /// The message includes the target position recorded by DiffLists.
        /// </summary>
        private static string DescribeChange(CellRef moved)
        {
            if (moved != null) return StringTable.MovedPrefix() + moved.Description + StringTable.MovedInfix() + moved.Position.ToString();
            return StringTable.NothingMoved();
        }

        /// <summary>
        /// DiffLists creates this record for a header found only in the new list. It is worded with
        /// the removed suffix.
        /// </summary>
        private static string DescribeChange(HeaderRow removed)
        {
            if (removed != null) return StringTable.ChangeLabelPrefix() + removed.Description + StringTable.RemovedSuffix();
            return StringTable.NothingRemoved();
        }

        /// <summary>
        /// Both ends must be present, otherwise the "nothing changed" text is returned. The message
        /// shows End's description and type, then Description, which DiffLists sets from the new
        /// header, and Start's type. A missing type shows a placeholder.
        /// </summary>
        private static string DescribeChange(RangeSpec changed)
        {
            if (changed != null && changed.Start != null && changed.End != null)
            {
                var startTypeName =
                    changed.Start.TargetType != null
                        ? MemberExtensions.ToDisplayString(changed.Start.TargetType, true, false, StringTable.Text242(), StringTable.Text238(), StringTable.Text243())
                        : StringTable.NoTypePlaceholder();
                var endTypeName =
                    changed.End.TargetType != null
                        ? MemberExtensions.ToDisplayString(changed.End.TargetType, true, false, StringTable.Text242(), StringTable.Text238(), StringTable.Text243())
                        : StringTable.NoTypePlaceholder();

                return StringTable.ChangeLabelPrefix() + changed.End.Description + StringTable.Arrow() + endTypeName + StringTable.ChangedInfix() +
                       changed.Description + StringTable.Arrow() + startTypeName;
            }

            return StringTable.NothingChanged();
        }

        private static string DescribeChange(IFilterable change)
        {
            return change.ToString();
        }

        /// <summary>
        /// Once set, the path is returned for every later call whatever name is passed. Example:
        /// GetTempFilePath("a") then GetTempFilePath("b") both return the "a" path. The tick count
        /// in the name makes the first path differ between runs.
        /// </summary>
        private static string cachedTempFilePath;
        public static string GetTempFilePath(string name)
        {
            if (!string.IsNullOrEmpty(value: cachedTempFilePath)) return cachedTempFilePath;
            var th0 = EnsureTempDirectory();
            cachedTempFilePath = Path.Combine(th0, StringTable.TempFilePrefix() + name + StringTable.Text004() + DateTime.UtcNow.Ticks + StringTable.JsonExtension());
            return cachedTempFilePath;
        }

        /// <summary>
        /// Creates the temp directory on demand and returns its path.
        /// </summary>
        public static string EnsureTempDirectory()
        {
            var th0 = StringTable.TempDirectory();
            if (!Directory.Exists(th0)) Directory.CreateDirectory(th0);
            return th0;
        }

        /// <summary>
        /// The label is lowercased but the words are not, so callers must pass lowercase words as
        /// SearchRanked does. A method declared by the specially named class is matched against a
        /// prefixed label.
        /// </summary>
        public static double ScoreByKeywords(this ImageItem item, string[] words)
        {
            var scopeExtended = item.Label.ToLower();

            if (item.Payload is MethodInfo mii && mii.DeclaringType.Name == StringTable.Text171())
                scopeExtended = StringTable.ExtendedScopePrefix() + scopeExtended;

            // Every word must occur in the label, otherwise the score is 0.
            var containsAll = words.All(scopeExtended.Contains);
            if (!containsAll) return 0;

            double score = 1;
            var scope = StringTable.Text010();

            // Methods add 8 for a word equal to the declaring class name or 4 for a partial match,
            // and 2 for each word found in the namespace. The scope used below is the method name
            // for methods and the class name for constructors.
            if (item.Payload is MethodBase methodBase)
            {
                var className = methodBase.DeclaringType.Name.ToLower();
                if (methodBase is MethodInfo)
                {
                    scope = methodBase.Name;
                    if (words.Any(word => word == className))
                        score += 8;
                    else if (words.Any(word => className.Contains(word)))
                        score += 4;
                }
                else scope = className;

                foreach (var matchedWord in words.Where(word =>
                             (object)methodBase.DeclaringType.Namespace != null &&
                             methodBase.DeclaringType.Namespace.ToLower().Contains(word)))
                    score += 2;
            }
            else if (item.Payload is Type type)
            {
                var ss = type as Type;
                scope = ss.Name;
            }
            else if (item.Payload == null || item.Payload is string)
            {
                scope = item.Label.Split(new[] { '.', '\\', '/' }).First();
            }

            // An exact scope word adds 20 and a partial match adds 10. Example: word "parse"
            // against method Parse on class Parser in namespace Text.Parsing scores 1 + 4 + 2 + 20
            // = 27.
            scope = scope.ToLower();
            if (words.Any(word => word == scope))
                score += 20;
            else if (words.Any(word => scope.Contains(word)))
                score += 10;

            return score;
        }

        /// <summary>
        /// A null filter scores 0. The filter's default type is resolved first, and a null target
        /// makes TypeDistance return 1 for every candidate.
        /// </summary>
        public static double ScoreByTypeMatch(this ImageItem item, TypeFilter filter)
        {
            if (filter == null) return 0;

            var targetType = filter.DefaultType;
            if (targetType != null) targetType = Cloner.GetTypeEntry(targetType).ResolvedType;
            var isEnabled = filter.IsEnabled;

            switch (isEnabled)
            {
                // When the filter is enabled, the item's output is compared with the target: a
                // method's return type, a constructor's declaring type, or the type itself. For a
                // type listed by the type source, the output is Type.
                case true:
                    object payload = item.Payload;
                    var returnType = typeof(object);
                    switch (payload)
                    {
                        case MethodInfo mi:
                            returnType = mi.ReturnType;
                            break;
                        case ConstructorInfo ci:
                            returnType = ci.DeclaringType;
                            break;
                        case Type ss:
                            returnType = item.SourceType.Name == StringTable.TypeSourceName() ? typeof(Type) : ss;
                            break;
                        // An ArgumentSet scores by its best output. Shared labels multiply the
                        // score, so two labels in common triple it. It returns before the
                        // label-prefix weighting below.
                        case ArgumentSet category:
                            var allowedTypes = category.Outputs.Where(pr => pr != null).ToList();
                            var maxValue1 = 0.0;
                            if (allowedTypes.Count > 0) maxValue1 = allowedTypes.Max(pr => TypeDistance(Cloner.GetTypeEntry(pr).ResolvedType, targetType));
                            if (category.Labels.Count > 0 && filter.Labels.Count > 0)
                                maxValue1 *= 1 + category.Labels.Intersect(filter.Labels).Count();
                            return maxValue1;
                    }

                    // Items whose label lacks the preferred prefix are weighted down to a tenth.
                    var mul = item.Label.StartsWith(StringTable.PreferredLabelPrefix()) ? 1.0 : 0.1;

                    return mul * TypeDistance(Cloner.GetTypeEntry(returnType).ResolvedType, targetType);
                // When the filter is disabled, the item's inputs are compared, with the arguments
                // reversed so that the target must fit an input. Method parameters, type
                // properties and ArgumentSet inputs are scored by their best match, and an item
                // with none scores 0.
                default:
                    switch (item.Payload)
                    {
                        case MethodBase methodBase:
                            var parameters = methodBase.GetParameters();
                            return parameters.Length == 0
                                ? 0.0
                                : parameters.Max(pr => TypeDistance(targetType, Cloner.GetTypeEntry(pr.ParameterType).ResolvedType));
                        case Type ssType:
                            var properties = ssType.GetProperties();
                            // For a type listed by the type source, the score is 1 only when the
                            // target is Type itself.
                            return item.SourceType.Name == StringTable.TypeSourceName()
                                ? targetType == typeof(Type) ? 1 : 0
                                : properties.Length == 0
                                ? 0.0
                                : properties
                                    .Max(pr => TypeDistance(targetType, Cloner.GetTypeEntry(pr.GetPropertyTypeSafe()).ResolvedType));
                        case ArgumentSet category:
                            var allowedTypes1 = category.Inputs.Where(pr => pr != null).ToList();
                            var maxValue1 = 0.0;
                            if (allowedTypes1.Count > 0) maxValue1 = allowedTypes1.Max(pr => TypeDistance(targetType, Cloner.GetTypeEntry(pr).ResolvedType));
                            if (category.Labels.Count > 0 && filter.Labels.Count > 0)
                                maxValue1 *= 1 + category.Labels.Intersect(filter.Labels).Count();
                            return maxValue1;
                        default: return 0;
                    }
            }
        }

        /// <summary>
        /// Falls back to object when reading PropertyType throws.
        /// </summary>
        private static Type GetPropertyTypeSafe(this PropertyInfo prop)
        {
            try
            {
                return prop.PropertyType;
            }
            catch
            {
                return typeof(object);
            }
        }

        /// <summary>
        /// Returns 1 when the types are equal or either is null, 0.01 when either is object, and 0
        /// when weirdType cannot be assigned to type. Otherwise the score depends on how many
        /// levels up the hierarchy type sits.
        /// </summary>
        private static double TypeDistance(Type weirdType, Type type)
        {
            if (weirdType == type || weirdType == null || type == null) return 1;
            if (type == typeof(object) || weirdType == typeof(object)) return 0.01;
            if (!(type.IsAssignableFrom(weirdType))) return 0;

            var baseType = weirdType.BaseType;
            IEnumerable<Type> interfaces = weirdType.GetInterfaces();

            // Each level holds the interfaces not inherited by other remaining interfaces or by
            // the current base class, plus that base class. A match at level i returns 0.5/i.
            // Example: for Dog : Animal : Creature, target Animal gives 0.5 and target Creature
            // gives 0.25.
            for (var i = 1; i < 10; i++)
            {
                var level = interfaces.Except(interfaces.SelectMany(it => it.GetInterfaces()).Distinct())
                    .ToList();
                if (baseType != null)
                {
                    level = level.Except(baseType.GetInterfaces()).ToList();
                    level.Add(baseType);
                    baseType = baseType.BaseType;
                }

                if (level.Contains(type)) return 0.5 / i;

                interfaces = interfaces.Except(level);
                // The walk stops when no interfaces or base classes remain. After nine levels it
                // also stops, and a type not found by then scores 0.
                if (interfaces.Count() == 0 && baseType == null)
                {
                    break;
                }
            }

            return 0;
        }
    }
}
