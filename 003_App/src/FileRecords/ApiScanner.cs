/*
 * Turns reflection data about loaded types and methods into catalog records, compares two ordered
 * lists of FieldDescriptor to produce a list of ChangeItem entries, and describes arbitrary object
 * collections as FieldDescriptor lists. It also ranks IconStyle items against a keyword query or a
 * TypeOption, reads an environment summary from the Windows registry, loads schema files, and
 * builds temp-file paths. DiffMembers depends on MatchItems to pair descriptors and on MoveItem to
 * keep a working copy of the target list in step with the source order. The only shared state is
 * cachedTempFilePath, which the first GetTempFilePath call fixes for the rest of the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Collections;
using System.Globalization;
using File = System.IO.File;
using Contouring.Text;
using Diagnostics2;
using App.Models2;
using App.Core;
using App.Reflection;
using App.Tagging;
using BsonCodec;
using Mapping;
using Annotations2;
using Annotations4;
using Components;

namespace FileRecords
{
    public static class ApiScanner
    {
        /// <summary>
        /// Set by the first successful GetTempFilePath call; later calls return this value whatever
        /// name they pass.
        /// </summary>
        private static string cachedTempFilePath;
        /// <summary>
        /// True only when both lists have the same length and the names match position by position;
        /// types and labels are ignored, so [A,B] against [B,A] gives false.
        /// </summary>
        public static bool HasMatchingProperties(this List<FieldDescriptor> source, List<FieldDescriptor> other)
        {
            if (source.Count != other.Count)
                return false;

            return source.Zip(other, (first, second) =>
                first.Name == second.Name).All(x => x);
        }

        /// <summary>
        /// Every expected descriptor needs a property with the same name and exactly the same type;
        /// order is ignored and extra properties are allowed, so an empty expected list gives true.
        /// </summary>
        public static bool HasMatchingProperties(this List<PropertyInfo> properties, List<FieldDescriptor> expected) {
            return expected.All(x =>
                properties.Exists(y =>
                    y.Name == x.Name && y.PropertyType == x.TargetType));
        }

        /// <summary>
        /// Builds change items that turn other into source: BorderSpec for target items with no
        /// partner, ColumnSpec for source items with no partner, RangeSpec for pairs whose type,
        /// label or name differ, and RowSpec for pairs at the wrong position. Example: source [A,B]
        /// and target [B,A] with matching names; at i=0, A's partner sits at index 1, so one
        /// RowSpec with Height 0 is added and the working list becomes [A,B]; at i=1, B is already
        /// in place.
        /// </summary>
        public static List<ChangeItem> DiffMembers(this List<FieldDescriptor> source, List<FieldDescriptor> other, bool filterOutUnknown = true)
        {
            // compare a with b for differences inoperation codes for updateing
            List<ChangeItem> ret = new List<ChangeItem>();

            // A null list on either side yields no changes rather than an exception.
            if (source == null || other == null) return ret;
            // filter elements that to be added or removed
            List<FieldDescriptor> targetItems = filterOutUnknown ? other.Where(x => x.IsVisible).ToList() : other.ToList();
            List<FieldDescriptor> sourceItems = filterOutUnknown ? source.Where(x => x.IsVisible).ToList() : source.ToList();

            // prepare a/b list and dictionary for individual element changes
            List<FieldDescriptor> unmatchedSource;
            List<FieldDescriptor> unmatchedTarget;
            // Pairs come only from name, tag or unique-type matching; anything MatchItems leaves
            // over is treated as added or removed.
            Dictionary<FieldDescriptor, FieldDescriptor> pairs = sourceItems.MatchItems(targetItems, out unmatchedSource, out unmatchedTarget);

            // create missing elements of a in b
            foreach (var item in unmatchedTarget)
            {
                // Unpaired target items are reported first and dropped from the working list, so
                // the indexes used in the loop below only count items that remain.
                ret.Add(new BorderSpec()
                {
                    Name = item.Name,
                    Border = item
                });
                targetItems.Remove(item);
            }
            // create missing elements of b in a
            for (int i = 0; i < sourceItems.Count; i++)
            {
                // The loop walks the source in order; after step i the first i+1 slots of
                // targetItems match the source order, which is why later IndexOf results already
                // reflect earlier inserts and moves.
                FieldDescriptor sourceItem = sourceItems[i];
                if (!pairs.ContainsKey(sourceItem))
                {
                    // Width records the source position where the new item has to appear.
                    ret.Add(new ColumnSpec()
                    {
                        Width = i,
                        Name = sourceItem.Name,
                        Format = sourceItem,
                    });
                    // Inserting the source item itself keeps the working list aligned with the
                    // source; continue skips the type and position checks, since there is no
                    // partner to compare.
                    targetItems.Insert(i, sourceItem);
                    continue;
                }
                // evaluate changes in element types
                FieldDescriptor targetItem = pairs[sourceItem];
                // A pair only counts as changed when type, label or name differ; other descriptor
                // fields are not compared.
                if (!(sourceItem.TargetType == targetItem.TargetType && sourceItem.Label == targetItem.Label && sourceItem.Name == targetItem.Name))
                {
                    ret.Add(new RangeSpec()
                    {
                        Name = targetItem.Name,
                        Left = sourceItem,
                        Right = targetItem
                    });
                }

                // Position of the partner in the working list, which already holds every earlier
                // insert and move.
                int index = targetItems.IndexOf(targetItem);
                if (index != i)
                {
                    // Height is the source position that the partner has to move to.
                    ret.Add(new RowSpec()
                    {
                        Height = i,
                        Name = targetItem.Name,
                        Style = sourceItem
                    });
                    // Moving the partner to i keeps the working list in step, so the next
                    // iteration compares against the updated order.
                    targetItems.MoveItem(index, i);
                }
            }
            return ret;
        }

        /// <summary>
        /// Removes the item and inserts it at toIndex when that index is within the shortened list.
        /// Otherwise it pads with new FieldDescriptor instances until the count reaches toIndex and
        /// then appends, so the item still lands at toIndex. Example: 3 items, move from 0 to 5;
        /// after removal 2 remain, three placeholders are added and the item ends at index 5.
        /// </summary>
        private static void MoveItem(this List<FieldDescriptor> items, int fromIndex, int toIndex)
        {
            FieldDescriptor item = items[fromIndex];
            items.RemoveAt(fromIndex);
            if (items.Count >= toIndex)
            {
                items.Insert(toIndex, item);
                return;
            }
            while (items.Count < toIndex) items.Add(new FieldDescriptor());
            items.Add(item);
        }

        /// <summary>
        /// Concatenates six reflection sources in a fixed order: entity constructors, instantiable
        /// types, interface types, eligible methods, all method bases, and built-in types. Each
        /// record takes its Title from the declaring assembly name, CreatedAt from that assembly
        /// file's last write time in UTC, Author from an EntryKind, Summary from a formatter, and
        /// Body from the member serialized to JSON text.
        /// </summary>
        public static List<DocumentRecord> CollectApiEntries(){
            List<DocumentRecord> entries = new List<DocumentRecord>();
            // Constructors of TagEntityBase subclasses; the flags and limits passed to
            // EnumFormatter.Describe here match those used for the method and method-base sections
            // below.
            entries.AddRange(GetPublicConstructors().Select(x =>
            new DocumentRecord()
            {
               Title = GetAssemblyName(x),
               CreatedAt = GetAssemblyTimestamp(x),
               Author = EntryKind.EntityConstructor,
               Summary = EnumFormatter.Describe(x, true, StringTable.GetString167(), StringTable.GetString168(), StringTable.GetString169(), true, true, 5, 40, false, true, StringTable.GetString170(), StringTable.GetString171()),
               Body = BsonExtensions.ToJsonText(x)
            }
            ));
            // Author is Component or Class, depending on whether the type derives from
            // ComponentBase.
            entries.AddRange(GetInstantiableTypes().Select(x =>
            new DocumentRecord()
            {
                Title = GetAssemblyName(x),
                CreatedAt = GetAssemblyTimestamp(x),
                Author = GetTypeEntryKind(x),
                Summary = LookupIndex.Describe(x, 5, 40),
                Body = BsonExtensions.ToJsonText(x)
            }
            ));
            // Interface types use the shorter Describe overload, the same one used for built-in
            // types and in FormatChange.
            entries.AddRange(GetExportedTypes().Select(x => 
            new DocumentRecord()
            {
                Title = GetAssemblyName(x),
                CreatedAt = GetAssemblyTimestamp(x),
                Author = EntryKind.Interface,
                Summary = EnumFormatter.Describe(x, true, false, StringTable.GetString172(), StringTable.GetString168(), StringTable.GetString173()),
                Body = BsonExtensions.ToJsonText(x)
            }));
            // The filter is the one GetAllComponentMethods uses; GetMethodEntryKind sets Author
            // from the declaring class name.
            entries.AddRange(Cloner.GetAllMethods().Where(m =>
            ObjectConverter.IsEligible(m)).Select(x =>
            new DocumentRecord()
            {
                Title = GetAssemblyName(x),
                CreatedAt = GetAssemblyTimestamp(x),
                Author = GetMethodEntryKind(x),
                Summary = EnumFormatter.Describe(x, true, StringTable.GetString167(), StringTable.GetString168(), StringTable.GetString169(), false, true, 5, 40, false, true, StringTable.GetString170(), StringTable.GetString171()),
                Body = BsonExtensions.ToJsonText(x)
            }
            ));
            // Every method base that Cloner.GetMethodBases returns is listed under
            // EntryKind.Constructor, with no hidden or ignored filtering.
            entries.AddRange(GetAllMethodBases().Select(x => 
            new DocumentRecord()
            {
                Title = GetAssemblyName(x),
                CreatedAt = GetAssemblyTimestamp(x),
                Author = EntryKind.Constructor,
                Summary = EnumFormatter.Describe(x, true, StringTable.GetString167(), StringTable.GetString168(), StringTable.GetString169(), true, true, 5, 40, false, true, StringTable.GetString170(), StringTable.GetString171()),
                Body = BsonExtensions.ToJsonText(x)
            }));
            // Built-in types come from GetBuiltInTypes, already filtered for hidden and ignored
            // types.
            entries.AddRange(GetBuiltInTypes().Select(x =>
            new DocumentRecord()
            {
                Title = GetAssemblyName(x),
                CreatedAt = GetAssemblyTimestamp(x),
                Author = EntryKind.BuiltInType,
                Summary = EnumFormatter.Describe(x, true, false, StringTable.GetString172(), StringTable.GetString168(), StringTable.GetString173()),
                Body = BsonExtensions.ToJsonText(x)
            }));

            return entries;
        }

        /// <summary>
        /// A method's assembly is taken from its declaring type.
        /// </summary>
        private static string GetAssemblyName(MethodBase member) => GetAssemblyName(member.DeclaringType);
        private static string GetAssemblyName(Type type) => type.Assembly.GetName().Name;

        private static DateTime GetAssemblyTimestamp(MethodBase member) => GetAssemblyTimestamp(member.DeclaringType);

        /// <summary>
        /// Assemblies with no file path (Location is empty for assemblies loaded from bytes or
        /// generated in memory) get DateTime.MinValue instead of a file time.
        /// </summary>
        private static DateTime GetAssemblyTimestamp(Type type)
        {
            if (string.IsNullOrEmpty(type?.Assembly?.Location)) return DateTime.MinValue;
            return File.GetLastWriteTimeUtc(type.Assembly.Location);
        }

        /// <summary>
        /// ComponentBase and any type derived from it count as Component; every other type counts
        /// as Class.
        /// </summary>
        private static EntryKind GetTypeEntryKind(Type type)
        {
            if (typeof(ComponentBase).IsAssignableFrom(type)) return EntryKind.Component;
            return EntryKind.Class;
        }

        /// <summary>
        /// Classifies by the declaring type's simple name, checked against the StringTable class
        /// names in order, with the first match winning. Only for the first name does the return
        /// type matter: factories return a ComponentBase type. Methods on any other class fall back
        /// to Method.
        /// </summary>
        private static EntryKind GetMethodEntryKind(MethodInfo method)
        {
            string declaringName = method.DeclaringType.Name;
            if (declaringName == StringTable.GetString101())
            {
                if (typeof(ComponentBase).IsAssignableFrom(method.ReturnType)) return EntryKind.ComponentFactory;
                return EntryKind.ComponentMethod;
            }
            if (declaringName == StringTable.HelperClassName())
                return EntryKind.HelperMethod;
            if (declaringName == StringTable.BuilderClassName())
                return EntryKind.BuilderMethod;
            if (declaringName == StringTable.ValidatorClassName())
                return EntryKind.ValidatorMethod;
            if (declaringName == StringTable.HandlerClassName())
                return EntryKind.HandlerMethod;
            return EntryKind.Method;
        }

        /// <summary>
        /// Depth comes from the type info Cloner keeps for the descriptor's target type.
        /// </summary>
        public static int GetDepth(this FieldDescriptor item) => Cloner.GetTypeInfo(item.TargetType).Depth; 

        /// <summary>
        /// The query is trimmed, lowercased and split on single spaces; an item's score is Scale
        /// times its keyword score, and items scoring zero or less are dropped. Results are sorted
        /// by score, descending, then by caption, and the first count are taken. A blank query
        /// returns an empty list unless includeEmpty is set; in that case the single blank term
        /// matches every caption.
        /// </summary>
        public static List<IconStyle> SearchRanked(this List<IconStyle> items, string query, int count = 20, bool includeEmpty = false)
        {
            string trimmedQuery = query.Trim().ToLower();
            string[] terms = trimmedQuery.Split(' ');
            List<IconStyle> ret = new List<IconStyle>();
            // Each term must appear in the caption, otherwise ScoreKeywordMatch returns 0 and the
            // item is filtered out.
            if (includeEmpty || trimmedQuery.Length > 0)
                ret = items.Select(x => new Tuple<IconStyle, double>(x, x.Scale * x.ScoreKeywordMatch(terms)))
                    .Where(x => x.Item2 > 0)
                    .OrderByDescending(x => x.Item2)
                    .ThenBy(x => x.Item1.Caption)
                    .Take(count)
                    .Select(x => x.Item1).ToList();
            return ret;
        }

        /// <summary>
        /// Scans the subkeys under a LocalMachine registry path for the first one whose named value
        /// equals a fixed StringTable value. Product name and install date are then read from that
        /// subkey, and the result is combined with the location, version and sorted loaded-assembly
        /// names that Cloner reports.
        /// </summary>
        public static SearchQuery ReadEnvironmentReport()
        {
            string keyPath = StringTable.RegistryRootPath();
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath);
            String[] subKeyNames = key.GetSubKeyNames();
            Microsoft.Win32.RegistryKey matchedKey = null;

            foreach (String subKeyName in subKeyNames)
            {
                // An exception on one subkey skips only that subkey; the scan goes on with the
                // next one.
                try
                {
                    string subKeyPath = keyPath + StringTable.Text541() + subKeyName;
                    key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKeyPath);
                    object value = key.GetValue(StringTable.RegistryMatchValueName());
                    if (value != null)
                        if (value.ToString() == StringTable.RegistryMatchValue())
                        {
                            matchedKey = key;
                            break;
                        }
                }
                catch { }
            }

            string productName = StringTable.GetString1();
            string installDate = StringTable.GetString1();
            // When no subkey matched, matchedKey is null and the exception is swallowed, so both
            // fields keep their StringTable defaults.
            try { productName = matchedKey.GetValue(StringTable.ProductNameValueName()).ToString(); } catch { }
            try { installDate = matchedKey.GetValue(StringTable.InstallDateValueName()).ToString(); } catch { }

            // With no product name, the name comes from Cloner.GetDefaultName.
            if (string.IsNullOrEmpty(productName))
                productName = Cloner.GetDefaultName();
            if (!string.IsNullOrEmpty(installDate))
            {
                DateTime parsedDate;
                // If parsing fails, TryParseExact leaves parsedDate at DateTime.MinValue, and that
                // value is what gets formatted on the next line.
                DateTime.TryParseExact(installDate, StringTable.InstallDateFormat(), CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out parsedDate);
                installDate = parsedDate.ToString(StringTable.DisplayDateFormat());
            }
            else installDate = StringTable.UnknownDateText();

            var ret = new SearchQuery()
            {
                Name2 = productName,
                Category = installDate,
                Location = Cloner.GetLocation(),
                Version = Cloner.GetVersion(null),
                Tags2 = Cloner.GetLoadedAssemblies().Select(x => x.GetName().Name).OrderBy(x => x).ToList(),
                Owner = StringTable.OwnerPrefix() + Cloner.GetLocation()
            };

            return ret;
        }

        /// <summary>
        /// The same eligibility filter that CollectApiEntries applies to methods.
        /// </summary>
        public static IEnumerable<MethodBase> GetAllComponentMethods() => Cloner.GetAllMethods().Where(m =>
            ObjectConverter.IsEligible(m));
        /// <summary>
        /// This and the four methods below exclude hidden and ignored members and keep only methods
        /// declared on one named class, using the same class names that GetMethodEntryKind checks.
        /// </summary>
        public static IEnumerable<MethodBase> GetComponentMethods() => Cloner.GetAllMethods().Where(m =>
            !ObjectConverter.IsHidden(m) && !ObjectConverter.IsIgnored(m) &&
            m.DeclaringType.Name == StringTable.GetString101());
        public static IEnumerable<MethodBase> GetHelperMethods() => Cloner.GetAllMethods().Where(m =>
            !ObjectConverter.IsHidden(m) && !ObjectConverter.IsIgnored(m) &&
            m.DeclaringType.Name == StringTable.HelperClassName());
        public static IEnumerable<MethodBase> GetBuilderMethods() => Cloner.GetAllMethods().Where(m =>
            !ObjectConverter.IsHidden(m) && !ObjectConverter.IsIgnored(m) &&
            m.DeclaringType.Name == StringTable.BuilderClassName());
        public static IEnumerable<MethodBase> GetValidatorMethods() => Cloner.GetAllMethods().Where(m =>
            !ObjectConverter.IsHidden(m) && !ObjectConverter.IsIgnored(m) &&
            m.DeclaringType.Name == StringTable.ValidatorClassName());
        public static IEnumerable<MethodBase> GetHandlerMethods() => Cloner.GetAllMethods().Where(m =>
            !ObjectConverter.IsHidden(m) && !ObjectConverter.IsIgnored(m) && 
            m.DeclaringType.Name == StringTable.HandlerClassName());

        /// <summary>
        /// IsSubclassOf leaves out TagEntityBase itself; GetConstructors returns only public
        /// instance constructors.
        /// </summary>
        public static IEnumerable<MethodBase> GetPublicConstructors() => Cloner.GetAllTypes().Where(t =>
            t.IsSubclassOf(typeof(TagEntityBase))).SelectMany(x =>
            x.GetConstructors()).Where(m =>
            !ObjectConverter.IsHidden(m) && !ObjectConverter.IsIgnored(m));

        /// <summary>
        /// Keeps methods on the component class that return a ComponentBase type, ordered by name;
        /// of the two filters, only the ignored check is applied here.
        /// </summary>
        public static IEnumerable<MethodBase> GetSortedComponentMethods() => Cloner.GetAllMethods().Where(m =>
            m.DeclaringType.Name == StringTable.GetString101() && typeof(ComponentBase).IsAssignableFrom(m.ReturnType) &&
            !ObjectConverter.IsIgnored(m)
            ).OrderBy(m => m.Name);

        /// <summary>
        /// Concrete, non-enum ComponentBase types with no public constructor that takes parameters;
        /// a type with no public constructors at all also passes, because its count is zero.
        /// </summary>
        public static IEnumerable<Type> GetConcreteTypes() => Cloner.GetCandidateTypes().
            Where(x => x != null).Where(x => (!ObjectConverter.IsHidden(x) && !ObjectConverter.IsIgnored(x)) &&
            !x.IsEnum && !x.IsAbstract).
            Where(x => typeof(ComponentBase).IsAssignableFrom(x) &&
            x.GetConstructors().Count(c => c.GetParameters().Length > 0) == 0);
        /// <summary>
        /// Enum types whose namespace starts with a StringTable prefix, followed by a fixed list of
        /// fourteen core types; both parts go through the hidden and ignored filters.
        /// </summary>
        public static IEnumerable<Type> GetBuiltInTypes() => Cloner.GetEnumTypes().Where(t =>
            t.Namespace.StartsWith(StringTable.GetString118())).Concat(new List<Type>()
            { typeof(Type), typeof(Enum), typeof(object), typeof(bool),
             typeof(byte), typeof(char), typeof(string),
             typeof(float), typeof(double), typeof(decimal),
             typeof(short), typeof(int), typeof(long), typeof(DateTime)}).Where(t =>
             (!ObjectConverter.IsHidden(t) && !ObjectConverter.IsIgnored(t)));

        /// <summary>
        /// Like GetConcreteTypes but without the ComponentBase requirement; instead
        /// ObjectConverter.IsConstructible must accept the type.
        /// </summary>
        public static IEnumerable<Type> GetInstantiableTypes() => Cloner.GetCandidateTypes().
            Where(x => x != null).Where(x => (!ObjectConverter.IsHidden(x) && !ObjectConverter.IsIgnored(x)) &&
            ObjectConverter.IsConstructible(x) && !x.IsEnum && !x.IsAbstract).
            Where(x => x.GetConstructors().Count(c => c.GetParameters().Length > 0) == 0);
        public static IEnumerable<Type> GetExportedTypes() =>
            Cloner.GetInterfaceTypes().Where(t =>
            (!ObjectConverter.IsHidden(t) && !ObjectConverter.IsIgnored(t)));

        /// <summary>
        /// Searches the source directory and its subdirectories with a pattern, then turns each
        /// path into a relative name by removing the base path plus separator and the file
        /// extension. Replace removes every occurrence of those strings, not only the leading or
        /// trailing one.
        /// </summary>
        public static List<string> FindSourceFiles()
        {
            string basePath = Cloner.GetSourceDirectory();
            string separator = Path.DirectorySeparatorChar.ToString();
            return Directory.GetFiles(basePath, StringTable.GetString399(), SearchOption.AllDirectories)
                .Select(x => x.Replace(basePath + separator, StringTable.GetString1()).Replace(StringTable.SourceFileExtension(), StringTable.GetString1()))
                .ToList();
        }

        public static List<MethodBase> GetAllMethodBases() => Cloner.GetMethodBases();

        /// <summary>
        /// Pairs source items with target items in two rounds and returns the pairs, with copies of
        /// the leftovers in the out lists. Round one matches by name or tag alias through
        /// MatchesName. Round two pairs the remaining items only when their TargetType is unique on
        /// both sides. Example: one int left in source and one int left in target are paired even
        /// though their names differ; two ints on either side are both left unpaired.
        /// </summary>
        public static Dictionary<FieldDescriptor, FieldDescriptor> MatchItems(this List<FieldDescriptor> source, List<FieldDescriptor> target, out List<FieldDescriptor> unmatchedSource, out List<FieldDescriptor> unmatchedTarget)
        {
            unmatchedSource = source.ToList();
            unmatchedTarget = target.ToList();

            var comparePairs = new Dictionary<FieldDescriptor, FieldDescriptor>();

            // quick compare
            if (source.Count > 0 && target.Count > 0)
            {
                // first round for exact compare
                foreach (FieldDescriptor item in unmatchedSource.ToList())
                {
                    // The first unmatched target that satisfies MatchesName wins; removing it at
                    // once means no target can be paired twice.
                    var matchEntry = unmatchedTarget.Find(x =>
                        ApiScanner.MatchesName(item, x.Name));
                    if (matchEntry == null) continue;
                    comparePairs[item] = matchEntry;
                    unmatchedSource.Remove(item);
                    unmatchedTarget.Remove(matchEntry);
                }
                // second run the other way around
                foreach (FieldDescriptor item in unmatchedSource.ToList())
                {
                    var typeMatches = unmatchedTarget.FindAll(x => x.TargetType == item.TargetType);
                    if (typeMatches.Count != 1) continue;
                    var matchEntry = typeMatches[0];
                    var typeMatchEntries = unmatchedSource.FindAll(x => x.TargetType == matchEntry.TargetType);
                    if (typeMatchEntries.Count != 1) continue;
                    comparePairs[item] = matchEntry;
                    unmatchedSource.Remove(item);
                    unmatchedTarget.Remove(matchEntry);
                }
            }
            return comparePairs;
        }
        /// <summary>
        /// An exact name match wins; otherwise the name must be among the tags of the item's first
        /// TagContainer component, which lets a renamed field still match one of its old names.
        /// </summary>
        private static bool MatchesName(this FieldDescriptor item, string name)
        {
            if (item.Name == name) return true;
            var nsLink = item.Components.OfType<TagContainer>().FirstOrDefault();
            if (nsLink != null)
                return nsLink.Tags.Contains(name);
            return false;
        }

        /// <summary>
        /// Null entries are dropped and the rest grouped by runtime type. No groups gives an empty
        /// list, one group is described by that type's properties, and several groups are merged by
        /// property name.
        /// </summary>
        public static List<FieldDescriptor> DescribeObjects(List<object> objects)
        {
            if (objects.Count == 0)
                return new List<FieldDescriptor>();
            IEnumerable<IGrouping<Type, object>> groups = objects.Where(x => x != null).
                GroupBy(x => x.GetType());
            switch (groups.Count())
            {
                case 0:
                    return new List<FieldDescriptor>();
                case 1:
                    return DescribeSingleGroup(groups.First());
                default:
                    return DescribeGroups(groups);
            }
        }

        /// <summary>
        /// Dictionaries and ConfigSource objects are described by their contents, so they take the
        /// merging path even as a single group; any other type lists its public properties with
        /// display-name labels.
        /// </summary>
        private static List<FieldDescriptor> DescribeSingleGroup(IGrouping<Type, object> group)
        {
            if (typeof(IDictionary).IsAssignableFrom(group.Key) || typeof(ConfigSource).IsAssignableFrom(group.Key))
                return DescribeGroups(new List<IGrouping<Type, object>>() { group });
            else
                return group.Key.GetProperties().Select(x =>
                    new FieldDescriptor()
                    {
                        TargetType = x.PropertyType,
                        Label = ObjectConverter.GetDisplayName(x),
                        Name = x.Name,
                        Mode = DescriptorKind.Property,
                    }
                ).ToList();
        }

        /// <summary>
        /// Gathers, for each property name, every type seen across the groups, then reduces each to
        /// one descriptor. A name seen with one distinct type keeps it, conflicting types become
        /// object, and a name with no recorded types also falls back to object. Example: Id as int
        /// on one type and as string on another gives Id typed object. Labels come from category
        /// names when a ConfigSource supplied one.
        /// </summary>
        private static List<FieldDescriptor> DescribeGroups(IEnumerable<IGrouping<Type, object>> groups)
        {
            var props = new Dictionary<string, List<Type>>();
            var propsCatNames = new Dictionary<string, string>();
            foreach (var group in groups)
            {
                if (typeof(IDictionary).IsAssignableFrom(group.Key)) {
                    CollectProperties(group.Cast<IDictionary>(), ref props);
                    continue;
                } else if (typeof(ConfigSource).IsAssignableFrom(group.Key))
                {
                    CollectProperties(group.Cast<ConfigSource>(), ref props, ref propsCatNames);
                    continue;
                }
                CollectProperties(group.Key, ref props);
            }
            var ret = new List<FieldDescriptor>();
            foreach (var prop in props)
            {
                var types = prop.Value.Distinct();
                var type = types.Count() > 1 ? typeof(object) : types.FirstOrDefault();
                var label = propsCatNames.ContainsKey(prop.Key) ? propsCatNames[prop.Key] : ObjectConverter.GetDisplayName(type);
                ret.Add(new FieldDescriptor()
                {
                    TargetType = type ?? typeof(object),
                    Label = label,
                    Name = prop.Key,
                    Mode = DescriptorKind.Property,
                });
            }
            return ret;
        }

        /// <summary>
        /// Only dictionaries whose runtime type has exactly two generic arguments contribute.
        /// String or enum keys each become an entry holding the runtime types of their non-null
        /// values. Any other key type replaces the whole group with two entries typed List of key
        /// and List of value. Non-generic dictionaries add nothing.
        /// </summary>
        private static void CollectProperties(IEnumerable<IDictionary> dictionaries,
            ref Dictionary<string, List<Type>> ret)
        {
            foreach (var dictionary in dictionaries)
            {
                var genericArguments = dictionary.GetType().GetGenericArguments();
                if(genericArguments.Length == 2)
                {
                    if (genericArguments[0] == typeof(string))
                    {
                        // A key whose value is null still creates an entry, but it records no type
                        // for that value.
                        foreach (string key in dictionary.Keys.OfType<string>())
                        {
                            if (key != null) if (!ret.ContainsKey(key)) ret[key] = new List<Type>();
                            if (dictionary[key] != null)
                                ret[key].Add(dictionary[key].GetType());
                        }
                        continue;
                    } else if (genericArguments[0].IsEnum)
                    {
                        foreach (Enum key in dictionary.Keys.OfType<Enum>())
                        {
                            // Enum keys are stored under their formatted text, so the same enum
                            // value from different dictionaries merges into one entry.
                            var eval = EnumFormatter.Format(key, false);
                            if (key != null) if (!ret.ContainsKey(eval)) ret[eval] = new List<Type>();
                            if (dictionary[key] != null)
                                ret[eval].Add(dictionary[key].GetType());
                        }
                        continue;
                    }
                    ret[StringTable.KeysEntryName()] = new List<Type>() { typeof(List<>).MakeGenericType(genericArguments[0]) };
                    ret[StringTable.ValuesEntryName()] = new List<Type>() { typeof(List<>).MakeGenericType(genericArguments[1]) };
                }
            }
        }
        /// <summary>
        /// Sections are asked for their mappings by invoking a named method through
        /// Logger.TryInvokeMethod; each mapping adds its TargetType under its Alias, and the label
        /// is set from the first mapping seen for that alias. Other sources are read through
        /// reflection over their public properties.
        /// </summary>
        private static void CollectProperties(IEnumerable<ConfigSource> sources,
            ref Dictionary<string, List<Type>> ret,
            ref Dictionary<string, string> catNames)
        {
            foreach (var source in sources)
            {
                switch (source) {
                    case IConfigSection section:
                        if (Logger.TryInvokeMethod(section, StringTable.StringAt1026(), new object[] { }, out var result)
                            && result is List<TypeMapping>)
                        {
                            foreach (var mapping in (result as List<TypeMapping>))
                            {
                                if (!ret.ContainsKey(mapping.Alias))
                                {
                                    ret[mapping.Alias] = new List<Type>();
                                    catNames[mapping.Alias] = mapping.Key;
                                }
                                ret[mapping.Alias].Add(mapping.TargetType);
                            }
                        }
                        continue;

                    default:
                        var props = source.GetType().GetProperties();
                        foreach (var prop in props)
                        {
                            var marker = prop.GetCustomAttribute<PropertyMarkerAttribute2>();
                            // A marked dictionary property whose first generic argument is an enum
                            // expands into one entry per enum key rather than one entry for the
                            // property.
                            if (marker != null && typeof(IDictionary).IsAssignableFrom(prop.PropertyType)
                            && prop.PropertyType.GenericTypeArguments.First().IsEnum)
                            {
                                var dict = prop.GetValue(source) as IDictionary;
                                var descriptor = prop.GetCustomAttribute<Descriptor>();
                                // The category comes from the property's Descriptor attribute when
                                // it yields one; otherwise it comes from the dictionary's value
                                // type.
                                var cat = descriptor == null ? null : ObjectConverter.GetCategory(descriptor);
                                if (string.IsNullOrEmpty(cat))
                                    cat = ObjectConverter.GetCategory(dict.GetType().GenericTypeArguments[1]);
                                // Keys are visited in enum order, so new entries are added in a
                                // stable order.
                                foreach (Enum key in dict.Keys.OfType<Enum>().OrderBy(x => x))
                                {
                                    var eval = EnumFormatter.Format(key, false);
                                    if (key != null)
                                    {
                                        if (!ret.ContainsKey(eval))
                                        {
                                            ret[eval] = new List<Type>();
                                            // The label combines the key's display name, a
                                            // separator and the category, and is set only the
                                            // first time the key appears.
                                            catNames[eval] = ObjectConverter.GetDisplayName(key) + StringTable.GetString56() + cat;
                                        }
                                    }
                                    if (dict[key] != null)
                                        ret[eval].Add(dict[key].GetType());
                                }
                                continue;
                            }

                            // Plain properties are keyed by name; the first source seen sets the
                            // category label, and later sources only add types.
                            if (!ret.ContainsKey(prop.Name))
                            {
                                ret[prop.Name] = new List<Type>();
                                catNames[prop.Name] = ObjectConverter.GetCategory(prop, true);
                            }
                            ret[prop.Name].Add(prop.PropertyType);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Only readable properties whose getter takes no parameters are used, which leaves out
        /// indexers.
        /// </summary>
        private static void CollectProperties(Type type, ref Dictionary<string, List<Type>> ret)
        {
            foreach (PropertyInfo prop in type.GetProperties().Where(x =>
                x.CanRead && x.GetMethod.GetParameters().Length == 0))
            {
                if (ret.ContainsKey(prop.Name))
                    ret[prop.Name].Add(prop.PropertyType);
                else ret[prop.Name] = new List<Type>() { prop.PropertyType };
            }
        }

        /// <summary>
        /// Converts an index in the full list to the item's index among visible items only.
        /// Example: [A visible, B hidden, C visible] with i=2 gives 1. Returns -1 when i is out of
        /// range or the selected item is hidden.
        /// </summary>
        public static int FindSiblingIndex(this List<FieldDescriptor> items, int i)
        {
            if (i < 0 || i >= items.Count) return -1;
            var selected = items[i];
            return items.Where(x => x.IsVisible).ToList().FindIndex(x => x == selected);
        }

        /// <summary>
        /// The namespace must have exactly three dot-separated parts, and the third names the
        /// schema; for example a namespace X.Y.Z loads schema Z.
        /// </summary>
        public static ConfigDocument LoadSchema(this Type optionType)
        {
            if (optionType == null) {
                Logger.LogError(StringTable.MissingTypeMessage()); 
                return null;
            }
            string[] array = optionType.Namespace.Split(new[] { '.' });

            if (array.Length != 3)
            {
                Logger.LogError(StringTable.InvalidNamespaceMessage()); 
                return null;
            }

            string schemaName = array[2];
            return LoadSchema(schemaName);
        }

        /// <summary>
        /// Looks in the extension directory for the schema name plus a fixed extension. A missing
        /// file logs a warning, and a read failure or a parse result other than ConfigDocument logs
        /// an error; each of these cases returns null.
        /// </summary>
        public static ConfigDocument LoadSchema(string schemaName)
        {
            var fileName = Path.Combine(Cloner.GetExtensionDirectory(), 
                schemaName + StringTable.SchemaFileExtension());
            if (!File.Exists(fileName))
            {
                Logger.LogWarning(StringTable.SchemaNotFoundPrefix() + schemaName + StringTable.GetString96());
                return null;
            }
            string json = StringTable.GetString1();
            try
            {
                json = File.ReadAllText(fileName);
            }
            catch
            {
                Logger.LogError(StringTable.ReadErrorPrefix() + fileName + StringTable.ReadErrorSuffix());
                return null;
            }
            var schema = BsonExtensions.ParseTaggedText(json);
            if (schema is ConfigDocument)
                return schema as ConfigDocument;
            Logger.LogError(StringTable.InvalidSchemaPrefix() + fileName + StringTable.InvalidSchemaSuffix());
            return null;
        }

        /// <summary>
        /// The underlying type comes from the type info Cloner keeps for the descriptor's target
        /// type.
        /// </summary>
        public static Type GetRuntimeType(this FieldDescriptor item) => Cloner.GetTypeInfo(item.TargetType).UnderlyingType;

        /// <summary>
        /// The cast to dynamic picks the FormatChange overload from the change's runtime type at
        /// run time; subtypes without their own overload reach the ChangeItem overload, which uses
        /// ToString.
        /// </summary>
        public static string DescribeChange(this ChangeItem change) => FormatChange((dynamic)change);

        private static string FormatChange(ColumnSpec change) => change == null ? StringTable.NullInsertText() : StringTable.ChangePrefix() + change.Name + StringTable.InsertSuffix();
        /// <summary>
        /// Height is the target position of the move.
        /// </summary>
        private static string FormatChange(RowSpec change) => change == null ? StringTable.NullMoveText() : StringTable.MovePrefix() + change.Name + StringTable.MoveSeparator() + change.Height.ToString();
        private static string FormatChange(BorderSpec change) => change == null ? StringTable.NullRemoveText() : StringTable.ChangePrefix() + change.Name + StringTable.RemoveSuffix();
        /// <summary>
        /// With both sides set, the text shows the Right descriptor's name and type, then the
        /// change's name with the Left type. In DiffMembers, Left is the source descriptor and
        /// Right the target.
        /// </summary>
        private static string FormatChange(RangeSpec change)
        {
            if (change != null && change.Left != null && change.Right != null)
            {
                string aliasNew = change.Left.TargetType != null ?
                    EnumFormatter.Describe(change.Left.TargetType, true, false, StringTable.GetString172(), StringTable.GetString168(), StringTable.GetString173()) :
                    StringTable.UnknownTypeText();
                string aliasExisting = change.Right.TargetType != null ?
                    EnumFormatter.Describe(change.Right.TargetType, true, false, StringTable.GetString172(), StringTable.GetString168(), StringTable.GetString173()) :
                    StringTable.UnknownTypeText();
                return StringTable.ChangePrefix() + change.Right.Name + StringTable.TypeSeparator() + aliasExisting + StringTable.ChangeSeparator() + change.Name + StringTable.TypeSeparator() + aliasNew;
            }
            return StringTable.NullChangeText();
        }
        private static string FormatChange(ChangeItem change) => change.ToString();

        /// <summary>
        /// The first call builds a file name from the given name and the current UTC tick count
        /// inside GetTempDirectory, so it differs per run; later calls return that same cached
        /// path.
        /// </summary>
        public static string GetTempFilePath(string name)
        {
                if (!string.IsNullOrEmpty(cachedTempFilePath)) return cachedTempFilePath;
                cachedTempFilePath = Path.Combine(GetTempDirectory(),
                    StringTable.TempFilePrefix() + name + StringTable.Text495() +
                    DateTime.UtcNow.Ticks.ToString() + StringTable.TempFileExtension());
                return cachedTempFilePath;
        }

        /// <summary>
        /// Creates the directory if it is missing, so callers can write into the returned path
        /// right away.
        /// </summary>
        public static string GetTempDirectory()
        {
            string ret = Cloner.GetTempRoot();
            if (!Directory.Exists(ret)) Directory.CreateDirectory(ret);
            return ret;
        }

        /// <summary>
        /// Returns 0 unless every term appears in the lowercased caption; methods on the component
        /// class get a prefix so terms can match it. The score starts at 1. A MethodInfo gains 8
        /// for a term equal to its declaring type name or 4 for a partial match, and each term
        /// found in the namespace adds 2. A member name equal to a term adds 20, a partial match
        /// 10. Example: terms [button], caption Button.Create, declaring type Button in namespace
        /// Ui.Buttons: 1+8+2 gives 11, and Create adds nothing.
        /// </summary>
        public static double ScoreKeywordMatch(this IconStyle item, string[] terms)
        {
            var caption = item.Caption.ToLower();
            if (item.Payload is MethodInfo &&
                        (item.Payload as MethodInfo).DeclaringType.Name == StringTable.GetString101())
                caption = StringTable.ComponentPrefix() + caption;
            if (!terms.All(x => caption.Contains(x))) return 0;
            double score = 1;
            string memberName = StringTable.GetString1();

            switch (item.Payload)
            {
                case MethodBase method:
                    string typeName = method.DeclaringType.Name.ToLower();
                    if (method is MethodInfo)
                    {
                        memberName = method.Name;
                        if (terms.Any(x => x == typeName)) score += 8;
                        else if (terms.Any(x => typeName.Contains(x))) score += 4;
                    }
                    else memberName = typeName;
                    foreach (var x in terms.Where(x =>
                      method.DeclaringType.Namespace?.ToLower().Contains(x) == true)) score += 2;
                    break;
                case Type type:
                    memberName = type.Name;
                    break;
                // For string or null payloads, the member name is the caption before any bracket,
                // cut after its last dot or slash; other payload kinds keep the default
                // memberName.
                case null:
                case string _:
                    var text = item.Caption;
                    int bracketIndex = text.IndexOf('(');
                    if (bracketIndex > 0) text = text.Substring(0, bracketIndex);
                    memberName = text.Split(new char[] { '.', '\\', '/' }).LastOrDefault() ?? StringTable.GetString1();
                    break;
            }

            memberName = memberName.ToLower();

            if (terms.Any(x => x == memberName)) score += 20;
            else if (terms.Any(x => memberName.Contains(x))) score += 10;

            return score;
        }

        /// <summary>
        /// Scores how well an item fits the option's item type: an active option compares what the
        /// item produces, an inactive one what the item takes in. Every score comes from
        /// GetTypeAffinity on underlying types. Filters also multiply their best score by one plus
        /// the number of shared tags, so 0.5 with two shared tags becomes 1.5.
        /// </summary>
        public static double ScoreTypeMatch(this IconStyle item, TypeOption option)
        {
            if (option == null) return 0;

            var targetType = option.ItemType;
            // Both sides are reduced to their underlying type before comparing.
            if (targetType != null) targetType = Cloner.GetTypeInfo(targetType).UnderlyingType;

            double compareWithCustom(Type candidateType)
            {
                return GetTypeAffinity(Cloner.GetTypeInfo(candidateType).UnderlyingType, targetType);
            };

            if (option.IsActive)
            {
                switch (item.Payload)
                {
                    case MethodInfo m:
                        return compareWithCustom(m.ReturnType);
                    case ConstructorInfo c:
                        return compareWithCustom(c.DeclaringType);
                    case Type t:
                        // distinct handling of full class constructor options
                        if (item.ElementType.Name == StringTable.ClassOptionTypeName()) return compareWithCustom(typeof(Type));
                        else return compareWithCustom(t);
                    case TypeFilter extension:
                        var list = extension.OutputTypes.Where(x => x != null).ToList();
                        var diff = 0d;
                        if (list.Count > 0)
                            diff = list.Max(x => GetTypeAffinity(Cloner.GetTypeInfo(x).UnderlyingType, targetType));
                        if (extension.Tags.Count > 0 && option.Tags.Count > 0)
                            diff = diff * (1 + extension.Tags.Intersect(option.Tags).Count());
                        return diff;
                }
                // Payloads with no case above score as producing object, scaled to 0.1 unless the
                // caption starts with the preferred prefix.
                return (item.Caption.StartsWith(StringTable.PreferredPrefix()) ? 1 : 0.1) *
                    compareWithCustom(typeof(object));
            }

            switch (item.Payload)
            {
                case MethodBase m:
                    var parameters = m.GetParameters();
                    // A method with no parameters takes nothing in, so it scores 0 for an inactive
                    // option.
                    if (parameters.Length == 0) return 0;
                    return parameters.Max(x => GetTypeAffinity(Cloner.GetTypeInfo(x.ParameterType).UnderlyingType, targetType));
                case Type t:
                    // distinct handling of full class constructor options
                    if (item.ElementType.Name == StringTable.ClassOptionTypeName()) return targetType == typeof(Type) ? 1 : 0;
                    var properties = t.GetProperties();
                    if (properties.Length == 0) return 0;
                    return properties.Max(x => GetTypeAffinity(Cloner.GetTypeInfo(x.GetPropertyTypeSafe()).UnderlyingType, targetType));
                case TypeFilter extension:
                    var list = extension.InputTypes.Where(x => x != null).ToList();
                    var diff = 0d;
                    if (list.Count > 0)
                        diff = list.Max(x => GetTypeAffinity(Cloner.GetTypeInfo(x).UnderlyingType, targetType));
                    if (extension.Tags.Count > 0 && option.Tags.Count > 0)
                        diff = diff * (1 + extension.Tags.Intersect(option.Tags).Count());
                    return diff;
            }
            return 0;
        }

        /// <summary>
        /// Gives 1 for identical types or when either side is null, 0.01 when either side is
        /// object, and 0 when the target cannot be assigned from the candidate. Otherwise it walks
        /// up the hierarchy level by level for at most nine levels, and finding the target at level
        /// i gives 0.5/i. Example: a class deriving directly from the target gives 0.5; the target
        /// as grandparent gives 0.25.
        /// </summary>
        private static double GetTypeAffinity(Type candidate, Type target)
        {
            if (candidate == target || candidate == null || target == null)
                return 1;
            if (target == typeof(object) || candidate == typeof(object))
                return 0.01;
            if (!target.IsAssignableFrom(candidate))
                return 0;

            Type baseType = candidate.BaseType;
            IEnumerable<Type> interfaces = candidate.GetInterfaces();
            for (int i = 1; i < 10; i++)
            {
                // A level holds the remaining interfaces that no other remaining interface
                // inherits, minus those the current base type already carries, plus that base
                // type.
                var level = interfaces.Except
                    (interfaces.SelectMany(x => x.GetInterfaces()).Distinct()).ToList();
                if (!(baseType == null))
                {
                    level = level.Except
                    (baseType.GetInterfaces()).ToList();
                    level.Add(baseType);
                    baseType = baseType.BaseType;
                }

                // A target assignable from the candidate but not found within nine levels falls
                // through and scores 0.
                if (level.Contains(target))
                    return 0.5 / i;
                interfaces = interfaces.Except(
                    level);
                // Stops early once every interface has been assigned to a level and the base
                // chain has been fully searched.
                if (interfaces.Count() == 0 && baseType == null)
                {
                    break;
                }
            }

            return 0;
        }
        /// <summary>
        /// Any exception while reading the property type is turned into object, so a single
        /// property cannot stop ScoreTypeMatch from scoring the type.
        /// </summary>
        private static Type GetPropertyTypeSafe(this PropertyInfo property)
        {
            try
            {
                return property.PropertyType;
            }
            catch
            {
                return typeof(object);
            }
        }
    }
}
