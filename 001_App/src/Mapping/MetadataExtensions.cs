/*
 * Gathers extension helpers that read metadata from entity models and from XML. They pull a
 * RecordEntry, item lists and result sets out of an entity's Origin collection, look up named
 * values, and resolve linked objects by runtime type through dynamic dispatch. Comparison runs
 * from CompareAll or its two narrower siblings into CompareItems, which flattens both objects into
 * nested dictionaries, and then into CompareDictionaries, which checks each candidate with
 * CanMergeValues and records ValueHolder notes through AddNote. The XML helpers load a document
 * from a structured storage file by reflecting into System.IO.Packaging, then walk namespaced
 * elements. SerializablePropertyCache is static state shared by calls to
 * GetSerializableProperties.
 */
using System;
using System.Collections.Generic;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using App.Catalog;
using App.Contracts3;
using App.Geometry;
using App.Metrics2;
using App.Models3;
using App.Network;
using App.Records;
using ChartModel;
using DataBuilders;
using Diagnostics;
using Diffing;
using Geo.AngleUnits;
using Geometry;
using Model;
using Model.Groups;
using Model.Ports;
using Models5;
using Options;
using Preferences;
using Reflection.Documentation;
using Reporting.Options;
using Resources;
using Shared.Codes;
using Text;
using IRecord = App.Records.IRecord;
using Workspace = Model.Layout.Workspace;
using Order = App.Models4.Order;
using Shipment = App.Models4.Shipment;
using Group2 = App.Network.Group2;
using IdentityRecord = Records.IdentityRecord;
using SectionExtensions = Valuation.SectionExtensions;

namespace Mapping
{
    public static partial class MetadataExtensions
    {
        /// <summary>
        /// Reads a namespace from a root attribute picked by local name, then scans root children
        /// with a fixed local name in that namespace for one whose marker child holds the expected
        /// text and that has a name child, returning that child's value. A null document or root, a
        /// missing namespace attribute or no match gives null.
        /// </summary>
        public static string GetXmlName(this XDocument t)
        {
            if (t == null || t.Root == null || t.Root.Attributes() == null) return null;
            var schemaAttribute = t.Root.Attributes().ToList().Find(x => x.Name.LocalName == StringTable.CachedString4895());
            if (schemaAttribute != null)
            {
                // The attribute value becomes the XML namespace of every element name built below,
                // so elements in another namespace are not matched.
                var fileInformationName = XName.Get(StringTable.CachedString1933(), schemaAttribute.Value);
                var fileInformationElements = t.Root.Elements(fileInformationName)?.ToList();
                if (fileInformationElements != null)
                {
                    fileInformationName = XName.Get(StringTable.CachedString1934(), schemaAttribute.Value);
                    foreach (var fileInfoItem in fileInformationElements)
                    {
                        var ccsElement = fileInfoItem.Element(fileInformationName);
                        if (ccsElement != null && ccsElement.Value == StringTable.CachedString1935())
                        {
                            fileInformationName = XName.Get(StringTable.CachedString1936(), schemaAttribute.Value);
                            var fileNameElement = fileInfoItem.Element(fileInformationName);
                            if (fileNameElement != null)
                                return fileNameElement.Value;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Decides whether a change to the item named by j, or by k when j is null, should be
        /// reported. IsActive starts true and is cleared by the path filters, or when
        /// ComparisonExtensions.ExceedsTolerance returns false for the pair. The Alias is the name
        /// plus the same suffix that CompareDictionaries appends to note names.
        /// </summary>
        public static ExportOptions CanMergeValues(this KeyValueItem j, KeyValueItem k, string l, QueryConfig m)
        {
            var result = new ExportOptions();
            result.IsActive = true;
            var name = j?.Name ?? k?.Name;
            result.Alias = name + StringTable.CachedString1937();

            var options = m as ProcessingOptions;
            // Without ProcessingOptions, or with a blank name, there is nothing to filter on, so
            // the result stays active and no tolerance check runs.
            if (options == null || string.IsNullOrWhiteSpace(name)) return result;

            // A non-empty ExcludePaths deactivates names that neither equal nor pattern-match one
            // of its entries. For example, with ExcludePaths {"Width"} the name "Height" comes
            // back inactive, while "Width" goes on to the next checks.
            if (options.ExcludePaths != null && options.ExcludePaths.Any()
                && !options.ExcludePaths.Any(x => name == x || Cloner.MatchesPattern(name, x)))
            {
                result.IsActive = false;
                return result;
            }

            // A name that equals or pattern-matches an IncludePaths entry is deactivated here.
            if (options.IncludePaths != null && options.IncludePaths.Any()
                && options.IncludePaths.Any(x => name == x || Cloner.MatchesPattern(name, x)))
            {
                result.IsActive = false;
                return result;
            }

            // Either value may be null when an item exists on one side only. The tolerance check
            // receives the options' handlers, weight, filters and depth limit.
            if (!ComparisonExtensions.ExceedsTolerance(j?.Value, k?.Value, name, options.Handlers, options.Weight, options.Filters, options.MaxDepth))
            {
                result.IsActive = false;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Compares against Module.Name, which is the manifest module's file name with its
        /// extension. Returns the first loaded assembly that matches, in AppDomain order, or null.
        /// </summary>
        public static Assembly FindLoadedAssembly(this string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                if (assembly.ManifestModule.Name == name) return assembly;
            return null;
        }

        /// <summary>
        /// Folds the four added and removed severities into two note kinds; every other value,
        /// including Modified, maps to Modified.
        /// </summary>
        public static NoteKind ToCategory(this Severity j)
        {
            if (j == Severity.Added || j == Severity.AddedEmpty) return NoteKind.Added;
            if (j == Severity.Removed || j == Severity.RemovedEmpty) return NoteKind.Removed;
            return NoteKind.Modified;
        }

        /// <summary>
        /// Classifies a type by namespace prefix. The checks run in order, so when one prefix
        /// begins with another the earlier check wins. A null type, or a namespace that matches no
        /// prefix, gives Code0.
        /// </summary>
        public static CodeB GetTypeCategory(this Type j)
        {
            if (j == null) return CodeB.Code0;
            if (j.Namespace.StartsWith(StringTable.CachedString1941())) return CodeB.Code2;
            if (j.Namespace.StartsWith(StringTable.CachedString1942())) return CodeB.Code1;
            if (j.Namespace.StartsWith(StringTable.CachedString1943())) return CodeB.Code3;
            if (j.Namespace.StartsWith(StringTable.CachedString1944())) return CodeB.Code4;
            if (j.Namespace.StartsWith(StringTable.CachedString1945())) return CodeB.Code5;
            return CodeB.Code0;
        }

        /// <summary>
        /// Folds the categories of a filter tree into one value, with Code0 meaning not yet
        /// decided. The first typed node or PrimaryHandler fixes the category, later ones must
        /// agree, and a disagreement returns null. For example, two typed children whose types map
        /// to Code2 give Code2, while adding a PrimaryHandler (Code1) to that composite returns
        /// null. Node types not matched here leave the running value unchanged.
        /// </summary>
        public static CodeB? GetCombinedCategory(this ConfigBase j, CodeB? k = CodeB.Code0)
        {
            var result = k;
            if (j is CompositeFilterNode composite)
            {
                foreach (ConfigBase child in SpatialExtensions.GetNestedChildren(composite))
                {
                    result = GetCombinedCategory(child, result);
                    // A conflict in any child ends the whole fold with null.
                    if (!result.HasValue) return null;
                }
            }
            else if (j is TypedValueNode typed)
            {
                // Once a category is fixed, a typed node whose type maps to Code0 counts as a
                // conflict, because Code0 differs from it.
                var category = GetTypeCategory((Type)typed.ValueType);
                if (result == CodeB.Code0)
                    result = category;
                else if (result != category)
                    return null;
            }
            else if (j is PrimaryHandler)
            {
                // PrimaryHandler nodes count as Code1.
                if (result == CodeB.Code0)
                    result = CodeB.Code1;
                else if (result.GetValueOrDefault() != CodeB.Code1)
                    return null;
            }
            return result;
        }

        /// <summary>
        /// Builds a TextValueList with one source value per tag of j. Each value is created from
        /// the entry's prefix and the tag and labelled with the entry's name, and a RecordEntry
        /// carrying that name and prefix is added. k restricts which tags are used: a null k keeps
        /// every tag and an empty k keeps none. Without a prefix nothing is built and null is
        /// returned.
        /// </summary>
        public static TextValueList BuildTable(this NamedEntry j, IEnumerable<string> k)
        {
            if (j == null) return null;
            // The prefix is the Target of the RecordEntry in the entry's Origin. The cast requires
            // the entry to be an IEntity.
            var prefix = GetPrefix((IEntity)j);
            if (string.IsNullOrEmpty(prefix)) return null;
            var name = GetName((IEntity)j);

            var values = new List<TextValue>();
            var tags = j.Tags7;
            if (tags != null)
            {
                foreach (var tag in tags)
                {
                    if (k == null || k.Contains(tag))
                    {
                        var value = ObjectFactory.CreateSource(prefix, tag);
                        value.Text = name;
                        values.Add(value);
                    }
                }
            }

            var table = new TextValueList { Values = values };
            // The entry keeps the name and prefix, with -1 in the numeric slots and Text010 in the
            // remaining text slots.
            var entry = new RecordEntry(StringTable.Text010(), -1L, name, prefix, StringTable.Text010(), -1L, StringTable.Text010(), -1L, -1L, StringTable.Text010());
            table.Collection.AddOrReplace(entry);
            return table;
        }

        /// <summary>
        /// Shorthand for BuildTable with no tag filter, so every tag of the entry is used.
        /// </summary>
        public static TextValueList BuildDefaultTable(this NamedEntry j)
        {
            if (j == null) return null;
            return BuildTable(j, null);
        }

        /// <summary>
        /// Reads the Target of the entity's RecordEntry; null when the entity or the entry is
        /// missing.
        /// </summary>
        public static string GetPrefix(this IEntity j)
        {
            if (j == null) return null;
            return GetEntry(j)?.Target;
        }

        /// <summary>
        /// Reads the Reference of the entity's RecordEntry; null when the entity or the entry is
        /// missing.
        /// </summary>
        public static string GetSuffix(this IEntity j)
        {
            if (j == null) return null;
            return GetEntry(j)?.Reference;
        }

        /// <summary>
        /// Collects the Tags7 of entries whose Key equals k and whose Description8 equals l. A
        /// blank filter is skipped, so with neither set the tags of all entries are flattened in
        /// list order.
        /// </summary>
        public static List<string> FilterValues(this EntryList j, string k = null, string l = null)
        {
            IEnumerable<NamedEntry> entries = j?.Entries;
            if (entries == null) return null;
            if (!string.IsNullOrWhiteSpace(k)) entries = entries.Where(x => x.Key == k);
            if (!string.IsNullOrWhiteSpace(l)) entries = entries.Where(x => x.Description8 == l);
            return entries.SelectMany(x => x.Tags7).ToList();
        }

        /// <summary>
        /// Uses two root attributes as namespaces: the first locates a container element and its
        /// children, and the second names the value element read from each child. Non-empty values
        /// are collected in document order. A container with no matching children gives an empty
        /// list, while a missing attribute or container gives null.
        /// </summary>
        public static List<string> ReadValues(this XDocument j)
        {
            if (j == null || j.Root == null || j.Root.Attributes() == null) return null;
            var attributes = j.Root.Attributes().ToList();
            var keyAttribute = attributes.Find(x => x.Name.LocalName == StringTable.CachedString3977());
            var valueAttribute = attributes.Find(x => x.Name.LocalName == StringTable.CachedString4895());
            if (keyAttribute != null && valueAttribute != null)
            {
                var name = XName.Get(StringTable.CachedString1947(), keyAttribute.Value);
                var container = j.Root.Element(name);
                if (container != null)
                {
                    name = XName.Get(StringTable.CachedString1948(), keyAttribute.Value);
                    var children = container.Elements(name).ToList();
                    if (children != null)
                    {
                        var result = new List<string>();
                        name = XName.Get(StringTable.CachedString1949(), valueAttribute.Value);
                        foreach (var child in children)
                        {
                            var valueElement = child.Element(name);
                            if (valueElement != null && !string.IsNullOrEmpty(valueElement.Value))
                                result.Add(valueElement.Value);
                        }
                        return result;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Dispatches on the runtime type to one of the DisplayTextOf overloads through dynamic
        /// binding. A ConfigBase whose runtime type is none of BaseOptions, UserProfile or
        /// ResourceHolder makes the runtime binder throw.
        /// </summary>
        public static string ToText(this ConfigBase j)
        {
            // A null config is logged and mapped to Text010 rather than thrown, the same
            // convention the display-text methods below follow.
            if (j == null)
            {
                Logger.Error(StringTable.CachedString1950());
                return StringTable.Text010();
            }
            return DisplayTextOf((dynamic)j);
        }

        private static string DisplayTextOf(BaseOptions j) => ToDisplayText(j);

        private static string DisplayTextOf(UserProfile j) => ToDisplayTextWithValue(j);

        private static string DisplayTextOf(ResourceHolder j) => ToDisplayTextAlt(j);

        public static string ToDisplayText(this BaseOptions j)
        {
            if (j == null)
            {
                Logger.Error(StringTable.CachedString1950());
                return StringTable.Text010();
            }
            return StringTable.CachedString1951();
        }

        public static string ToDisplayTextWithValue(this UserProfile j)
        {
            if (j == null)
            {
                Logger.Error(StringTable.CachedString1950());
                return StringTable.Text010();
            }
            // Wraps the profile's UserName between two string-table fragments; a null UserName
            // leaves just the fragments.
            return StringTable.CachedString1952() + j.UserName + StringTable.Text220();
        }

        public static string ToDisplayTextAlt(this ResourceHolder j)
        {
            if (j == null)
            {
                Logger.Error(StringTable.CachedString1950());
                return StringTable.Text010();
            }
            return StringTable.CachedString1953();
        }

        /// <summary>
        /// Maps an entity to the object it links to by choosing the GetLinkedObject overload for
        /// its runtime type through dynamic binding. Types without a dedicated overload fall to the
        /// IEntity version, which converts the entity itself.
        /// </summary>
        public static IEntity ResolveDataObject(this IEntity j)
        {
            if (j == null)
            {
                Logger.Error(StringTable.CachedString1954());
                return null;
            }
            return GetLinkedObject((dynamic)j);
        }

        private static IEntity GetLinkedObject(this Workspace j) => j.Owner;

        private static IEntity GetLinkedObject(this Order j) => j.Contact;

        private static IEntity GetLinkedObject(this Shipment j) => j.Receiver;

        private static IEntity GetLinkedObject(this Node j) => j.Operations;

        private static IEntity GetLinkedObject(this Edge j) => j.Axis;

        private static IEntity GetLinkedObject(this Group2 j) => j.Extent;

        private static IEntity GetLinkedObject(this IPivotBinding j) => j.Extent;

        private static IEntity GetLinkedObject(this ContractRecord j) => j.Limits;

        private static IEntity GetLinkedObject(this IBindingSet j) => j.Placement;

        private static IEntity GetLinkedObject(this RefundRecord j) => j.Signer;

        private static IEntity GetLinkedObject(this ISpan j) => j.Begin;

        private static IEntity GetLinkedObject(this LabelInfo j) => j.Caption;

        private static IEntity GetLinkedObject(this PositionInfo j) => j.Caption;

        private static IEntity GetLinkedObject(this ExtendedLabel j) => j.Caption;

        private static IEntity GetLinkedObject(this DataRecord j) => j.Schedule;

        private static IEntity GetLinkedObject(this Catalog2 j) => j.Info;

        private static IEntity GetLinkedObject(this ReportOptions j) => j.Layout;

        /// <summary>
        /// Fallback for types without a dedicated overload. It tries Cloner.ConvertTo to
        /// EmptyRecord; when that yields null, it logs the runtime type name and still returns the
        /// null.
        /// </summary>
        private static IEntity GetLinkedObject(this IEntity j)
        {
            var record = Cloner.ConvertTo<EmptyRecord>(j, null);
            if (record == null)
                Logger.Error(StringTable.CachedString1955() + j.GetType().FullName + StringTable.CachedString1956());
            return record;
        }

        /// <summary>
        /// Looks in the ItemList first and the ReadOnlyItems second, so when both hold an item
        /// named k the ItemList one is returned. A null entity, a blank name or a name found in
        /// neither gives null.
        /// </summary>
        public static KeyValueItem FindItemByName(this IEntity j, string k)
        {
            if (j == null || string.IsNullOrWhiteSpace(k)) return null;
            var items = new List<KeyValueItem>();

            var itemList = j.Origin?.FirstOrDefault(x => x is ItemList) as ItemList;
            if (itemList?.Items != null) items.AddRange(itemList.Items);

            var readOnlyItems = j.Origin?.FirstOrDefault(x => x is ReadOnlyItems) as ReadOnlyItems;
            if (readOnlyItems?.Entries != null) items.AddRange(readOnlyItems.Entries);

            return items.FirstOrDefault(x => x.Name == k);
        }

        /// <summary>
        /// Returns the read-only entries overlaid by the ItemList; an item whose name already
        /// exists replaces that entry and moves to the end. For example, read-only [A, B] with
        /// items [B2, C], where B2 is named B, gives [A, B2, C]. One Info line is logged if
        /// anything was replaced.
        /// </summary>
        public static List<KeyValueItem> MergeItems(this IEntity j)
        {
            if (j == null) return null;
            var readOnlyItems = j.Origin?.FirstOrDefault(x => x is ReadOnlyItems) as ReadOnlyItems;
            var itemList = j.Origin?.FirstOrDefault(x => x is ItemList) as ItemList;

            var result = new List<KeyValueItem>();
            if (readOnlyItems?.Entries != null) result.AddRange(readOnlyItems.Entries);
            if (itemList?.Items != null)
            {
                var replaced = false;
                foreach (var item in itemList.Items)
                {
                    // FindIndex searches the growing result, so a second ItemList item with the
                    // same name replaces the first one.
                    var index = result.FindIndex(x => x.Name == item.Name);
                    if (index == -1)
                    {
                        result.Add(item);
                    }
                    else
                    {
                        replaced = true;
                        result.RemoveAt(index);
                        result.Add(item);
                    }
                }
                if (replaced) Logger.Info(StringTable.CachedString1957());
            }
            return result;
        }

        /// <summary>
        /// Resolves k through four sources in order: the ItemList, the ReadOnlyItems, a property of
        /// the RecordEntry, then the ReadOnlyItems of entities held in j's own properties. The
        /// first hit wins. A stored null value returns null just as a missing name does.
        /// </summary>
        public static object LookupValue(this IEntity j, string k)
        {
            if (j == null) return null;

            var itemList = j.Origin?.FirstOrDefault(x => x is ItemList) as ItemList;
            if (itemList?.Items != null)
            {
                var item = itemList.Items.FirstOrDefault(x => x.Name == k);
                if (item != null) return item.Value;
            }

            var readOnlyItems = j.Origin?.FirstOrDefault(x => x is ReadOnlyItems) as ReadOnlyItems;
            if (readOnlyItems?.Entries != null)
            {
                var item = readOnlyItems.Entries.FirstOrDefault(x => x.Name == k);
                if (item != null) return item.Value;
            }

            var entry = j.Origin?.FirstOrDefault(x => x is RecordEntry) as RecordEntry;
            if (entry != null)
            {
                // Whitespace is stripped to form the property name, so "Display Name" probes a
                // property called DisplayName.
                var propertyName = string.Concat(k.Where(c => !char.IsWhiteSpace(c)));
                if (ReflectionHelpers.GetPropertyNames((object)entry).Contains(propertyName))
                    return Cloner.GetPropertyValue(entry, propertyName);
            }

            // As a last resort, scans j's property values by reflection for nested entities and
            // returns the first read-only item with that name. It logs a warning that names the
            // key, j's Id and the property that supplied the item.
            foreach (KeyValuePair<string, object> property in ReflectionHelpers.GetPropertyValues((object)j))
            {
                var nested = property.Value as IEntity;
                if (nested == null) continue;

                var nestedItems = nested.Origin?.FirstOrDefault(x => x is ReadOnlyItems) as ReadOnlyItems;
                if (nestedItems?.Entries == null) continue;

                var item = nestedItems.Entries.FirstOrDefault(x => x.Name == k);
                if (item != null)
                {
                    Logger.Warning(StringTable.CachedString1958() + k + StringTable.CachedString1959() + j.Id.ToString()
                        + StringTable.CachedString1960() + property.Key + StringTable.Text166());
                    return item.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike LookupValue, this looks the name up on the object that ResolveDataObject links j
        /// to, not on j itself; a null link gives null.
        /// </summary>
        public static object GetLookupValue(this IEntity j, string k)
        {
            if (j == null)
            {
                Logger.Error(StringTable.CachedString1961());
                return null;
            }
            var resolved = ResolveDataObject(j);
            if (resolved == null) return null;
            return LookupValue(resolved, k);
        }

        /// <summary>
        /// Formats an item as text, or returns null when the options' path lists filter its name
        /// out. Numeric values with ProcessingOptions go through Cloner.ApplyPrecision with k as
        /// the path, unless no precision settings are set, in which case Name and Value are
        /// returned joined with no separator. Other values are filled into the CachedString1962
        /// pattern with the name and value.
        /// </summary>
        public static string FormatItem(this KeyValueItem j, string k = null, QueryConfig l = null)
        {
            if (j == null) return null;
            var text = j.Name + j.Value?.ToString();
            var options = l as ProcessingOptions;
            if (options != null)
            {
                // Uses the same path rules as CanMergeValues but with exact name matches and no
                // patterns: a non-empty ExcludePaths must contain the name, and a hit in
                // IncludePaths drops it.
                if (options.ExcludePaths != null && options.ExcludePaths.Any() && !options.ExcludePaths.Contains(j.Name)) return null;
                if (options.IncludePaths?.Contains(j.Name) ?? false) return null;
                if (j.Value != null && Cloner.IsNumericType(j.Value.GetType(), true))
                {
                    // Judged by these sentinel values (Weight at double.MinValue, MaxDepth at
                    // int.MaxValue, no handlers and no filters), no precision settings are set, so
                    // the raw text is returned without rounding.
                    if (options.Weight == double.MinValue && options.MaxDepth == int.MaxValue
                        && (options.Handlers == null || !options.Handlers.Any())
                        && (options.Filters == null || !options.Filters.Any()))
                        return text;

                    // The value round-trips through its string form to a double, so every type
                    // that IsNumericType accepts is handled the same way.
                    return Cloner.ApplyPrecision(double.Parse(j.Value.ToString()), k, options.Handlers, options.Weight, options.Filters, options.MaxDepth).ToString();
                }
            }
            return string.Format(StringTable.CachedString1962(), j.Name, j.Value);
        }

        /// <summary>
        /// Returns the Id and Name of the entity converted to IdentityRecord, or -1 and Text010
        /// when the conversion gives null. A null entity is logged and gives null rather than a
        /// pair.
        /// </summary>
        public static PairHolder<long, string> GetIdAndLabel(this IEntity j)
        {
            if (j == null)
            {
                Logger.Error(StringTable.CachedString1963());
                return null;
            }
            long id = -1;
            var label = StringTable.Text010();
            var record = Cloner.ConvertTo<IdentityRecord>(j, null);
            if (record != null)
            {
                id = record.Id;
                label = record.Name;
            }
            return new PairHolder<long, string> { First = id, Second = label };
        }

        public static string GetTag(this IEntity j)
        {
            if (j == null) return null;
            return GetEntry(j)?.Message;
        }

        /// <summary>
        /// Gathers the Aliases of mappings whose ElementType is exactly k; mappings for base or
        /// derived types are left out.
        /// </summary>
        public static List<string> GetPropertyNames(this TemplateSettings j, Type k)
        {
            if (j == null) return null;
            return j.Mappings.Where(x => x.ElementType == k).SelectMany(x => x.Aliases).ToList();
        }

        /// <summary>
        /// Null input gives an empty list, so callers can enumerate the result without checking for
        /// null.
        /// </summary>
        public static List<ValueHolder> FilterByCategory(this IEnumerable<ValueHolder> j, Severity k)
        {
            if (j == null) return new List<ValueHolder>();
            return j.Where(x => x.Kind == k).ToList();
        }

        /// <summary>
        /// Loads the XML document stored at the entry's Title path and reads the label from it.
        /// </summary>
        public static string ReadLabel(this NamedEntry j)
        {
            if (j == null) return null;
            return ReadXmlLabel(LoadDocument(j));
        }

        /// <summary>
        /// Performs the same walk as GetXmlName but with a fixed namespace and marker text. Among
        /// root children with the shared local name, the first whose marker child carries the
        /// expected text and that has a name child yields that child's value.
        /// </summary>
        public static string ReadXmlLabel(this XDocument j)
        {
            if (j == null || j.Root == null) return null;
            var elements = j.Root.Elements().ToList();
            if (elements != null && elements.Count > 0)
            {
                var name = XName.Get(StringTable.CachedString1933(), StringTable.CachedString1964());
                elements = elements.FindAll(x => x.Name == name);
                if (elements != null)
                {
                    foreach (var element in elements)
                    {
                        var children = element.Elements().ToList();
                        name = XName.Get(StringTable.CachedString1934(), StringTable.CachedString1964());
                        if (children != null && children.Find(x => x.Name == name && x.Value == StringTable.CachedString4896()) != null)
                        {
                            name = XName.Get(StringTable.CachedString1936(), StringTable.CachedString1964());
                            var valueElement = children.Find(x => x.Name == name);
                            if (valueElement != null) return valueElement.Value;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the entries with Code l from the rule set for type k. Any missing input, or no
        /// rule targeting k, gives null.
        /// </summary>
        public static IEnumerable<IRecord> GetEntriesByKey(this TemplateSettings j, Type k, string l)
        {
            if (j == null || j.Rules == null || k == null || string.IsNullOrWhiteSpace(l)) return null;
            var entries = FindEntryByType(j, k);
            if (entries == null) return null;
            return GetEntries(entries, l);
        }

        public static IEnumerable<IRecord> GetEntries(this TypeEntries j, string k)
        {
            if (j == null || j.Entries == null || string.IsNullOrWhiteSpace(k)) return null;
            // The Where is deferred, so changes to Entries made before enumeration show up in the
            // result.
            return j.Entries.Where(x => x.Code == k);
        }

        public static TypeEntries FindEntryByType(this TemplateSettings j, Type k)
        {
            if (j == null || j.Rules == null) return null;
            // Returns the first rule whose TargetType is exactly k; null rules are skipped.
            return j.Rules.Find(x => x != null && x.TargetType == k);
        }

        /// <summary>
        /// Builds the set of Tags3 from entries with code l whose runtime type is exactly TagSet,
        /// or exactly NamedTagSet when m is true. Subclasses do not match because GetType is
        /// compared rather than assignability. Duplicate tags collapse in the HashSet.
        /// </summary>
        public static HashSet<string> GetNameSet(this TemplateSettings j, Type k, string l, bool m = false)
        {
            if (j == null || k == null || string.IsNullOrWhiteSpace(l)) return null;
            var entries = FindEntryByType(j, k);
            if (entries == null || entries.Entries == null) return null;
            var entryType = m ? typeof(NamedTagSet) : typeof(TagSet);
            return new HashSet<string>(entries.Entries.Where(x => x.Code == l && x.GetType() == entryType).SelectMany(x => x.Tags3));
        }

        /// <summary>
        /// Returns the Titles of the entries that FindItems keeps for the same key, description and
        /// tag filters.
        /// </summary>
        public static List<string> GetNames(this EntryList j, string k = null, string l = null, string m = null)
        {
            if (j == null) return null;
            var items = FindItems(j, k, l, m);
            if (items == null) return null;
            return items.Select(x => x.Title).ToList();
        }

        /// <summary>
        /// Copies the Items of the first ItemSet in the entity's Origin; null when there is no
        /// ItemSet or it has no Items.
        /// </summary>
        public static List<SeriesCollection> GetKeyList(this IEntity j)
        {
            var itemSet = j?.Origin?.FirstOrDefault(x => x is ItemSet) as ItemSet;
            return itemSet?.Items?.ToList();
        }

        /// <summary>
        /// Copies the Primary list of the first ResultSet in the entity's Origin; null when there
        /// is no ResultSet or the list is missing.
        /// </summary>
        public static List<Curve2> GetRelationList(this IEntity j)
        {
            var resultSet = j?.Origin?.FirstOrDefault(x => x is ResultSet) as ResultSet;
            return resultSet?.Primary?.ToList();
        }

        /// <summary>
        /// Applies the three filters independently and skips blank ones. The tag filter keeps
        /// entries that hold m among their Tags7.
        /// </summary>
        public static List<NamedEntry> FindItems(this EntryList j, string k = null, string l = null, string m = null)
        {
            IEnumerable<NamedEntry> entries = j?.Entries;
            if (entries == null) return null;
            if (!string.IsNullOrWhiteSpace(k)) entries = entries.Where(x => x.Key == k);
            if (!string.IsNullOrWhiteSpace(l)) entries = entries.Where(x => x.Description8 == l);
            if (!string.IsNullOrWhiteSpace(m)) entries = entries.Where(x => x.Tags7.Any(tag => tag == m));
            return entries.ToList();
        }

        /// <summary>
        /// Copies the Tertiary list of the first ResultSet in the entity's Origin; null when there
        /// is no ResultSet or the list is missing.
        /// </summary>
        public static List<PointIndexSet> GetGroupList(this IEntity j)
        {
            var resultSet = j?.Origin?.FirstOrDefault(x => x is ResultSet) as ResultSet;
            return resultSet?.Tertiary?.ToList();
        }

        /// <summary>
        /// Compares both kinds of item container and merges the two note lists with Union. A null
        /// argument gives an empty list.
        /// </summary>
        public static List<INoted> CompareAll(this object j, object k, QueryConfig l)
        {
            if (j == null || k == null) return new List<INoted>();
            return CompareItems<ReadOnlyItems>(j, k, l).Union(CompareItems<ItemList>(j, k, l)).ToList();
        }

        public static List<INoted> CompareDataItems(this object j, object k, QueryConfig l)
        {
            if (j == null || k == null) return new List<INoted>();
            return CompareItems<ItemList>(j, k, l);
        }

        public static List<INoted> CompareDataLists(this object j, object k, QueryConfig l)
        {
            if (j == null || k == null) return new List<INoted>();
            return CompareItems<ReadOnlyItems>(j, k, l);
        }

        /// <summary>
        /// Flattens each object's items under containers of type T into nested dictionaries keyed
        /// by outer key and item path, with -1 as the depth argument. If either side flattens to
        /// nothing, no notes are produced at all, so in that case items present on one side are not
        /// reported as added or removed.
        /// </summary>
        private static List<INoted> CompareItems<T>(this object j, object k, QueryConfig l) where T : class, IParentNode
        {
            var result = new List<INoted>();
            var first = ReflectionHelpers.FlattenToNestedDictionary<KeyValueItem>((object)(j as IEntity), typeof(T), -1);
            var second = ReflectionHelpers.FlattenToNestedDictionary<KeyValueItem>((object)(k as IEntity), typeof(T), -1);
            if (first == null || !first.Any() || second == null || !second.Any()) return result;
            return CompareDictionaries(first, second, l);
        }

        /// <summary>
        /// Compares only outer keys present in both dictionaries. Within each key, names found on
        /// both sides yield Modified notes, names found only in j yield Removed or RemovedEmpty,
        /// and names found only in k yield Added or AddedEmpty, each gated by CanMergeValues and by
        /// the option flags. A null QueryConfig, or one of another subtype, falls back to a new
        /// ProcessingOptions.
        /// </summary>
        private static List<INoted> CompareDictionaries(Dictionary<string, Dictionary<string, KeyValueItem>> j, Dictionary<string, Dictionary<string, KeyValueItem>> k, QueryConfig l)
        {
            var result = new List<INoted>();
            var options = l as ProcessingOptions ?? new ProcessingOptions();

            foreach (var key in j.Keys.Intersect(k.Keys))
            {
                // Items are matched by Name, not by dictionary key. If a name appears twice in one
                // inner dictionary, First picks the earlier pair.
                foreach (var name in j[key].Values.Select(x => x.Name).Intersect(k[key].Values.Select(x => x.Name)).ToList())
                {
                    var oldPair = j[key].First(x => x.Value.Name == name);
                    var newPair = k[key].First(x => x.Value.Name == name);
                    var oldItem = oldPair.Value;
                    var newItem = newPair.Value;
                    var path = newPair.Key;

                    // A change needs the values to be unequal by Equals and also different
                    // references. A null old value against a non-null new one counts as changed
                    // and two nulls do not. Boxed 5 and 5 are not a change, but an int 5 against a
                    // long 5 is, because Equals compares types.
                    if (!(oldItem.Value?.Equals(newItem?.Value) ?? false)
                        && oldItem.Value != newItem?.Value
                        && CanMergeValues(oldItem, newItem, path, options).IsActive)
                    {
                        var message = string.Concat(StringTable.CachedString1965(), name, StringTable.CachedString1966());
                        // A blank old value uses the format that shows only the new value.
                        if (oldItem.Value == null || string.IsNullOrWhiteSpace(oldItem.Value.ToString()))
                            message += string.Format(StringTable.CachedString1967(), newItem.Value);
                        else
                            message += string.Format(StringTable.CachedString1968(), oldItem.Value, newItem.Value);
                        // The note name carries the same suffix as the Alias from CanMergeValues.
                        // The old value goes into Value and the new one into DefaultValue.
                        result.AddNote(string.Concat(name, StringTable.CachedString1937()), path, oldItem.Value, newItem.Value,
                            oldItem.Path ?? newItem.Path, Severity.Modified, message);
                    }
                }

                // Removed items are examined when either flag is on, but EnableValidation reports
                // blank removed values and EnableRetry reports non-blank ones, so both flags are
                // needed to see both kinds.
                if (options.EnableRetry || options.EnableValidation)
                {
                    foreach (var name in j[key].Values.Select(x => x.Name).Except(k[key].Values.Select(x => x.Name)).ToList())
                    {
                        var pair = j[key].First(x => x.Value.Name == name);
                        var path = pair.Key;
                        var item = pair.Value;
                        if (!CanMergeValues(item, null, path, options).IsActive) continue;

                        if (options.EnableValidation && string.IsNullOrWhiteSpace(item.Value?.ToString()))
                        {
                            var message = string.Concat(StringTable.CachedString1969(), name, StringTable.CachedString1970());
                            result.AddNote(string.Concat(name, StringTable.CachedString1937()), path, item.Value, null, item.Path, Severity.RemovedEmpty, message);
                        }
                        if (options.EnableRetry && !string.IsNullOrWhiteSpace(item.Value?.ToString()))
                        {
                            var message = string.Format(StringTable.CachedString1971(), name, item.Value);
                            result.AddNote(string.Concat(name, StringTable.CachedString1937()), path, item.Value, null, item.Path, Severity.Removed, message);
                        }
                    }
                }

                // Added items mirror the removal logic: EnableLogging covers blank new values and
                // EnableCache covers non-blank ones.
                if (options.EnableCache || options.EnableLogging)
                {
                    foreach (var name in k[key].Values.Select(x => x.Name).Except(j[key].Values.Select(x => x.Name)).ToList())
                    {
                        var pair = k[key].First(x => x.Value.Name == name);
                        var path = pair.Key;
                        var item = pair.Value;
                        if (!CanMergeValues(null, item, path, options).IsActive) continue;

                        if (options.EnableLogging && string.IsNullOrWhiteSpace(item.Value?.ToString()))
                        {
                            var message = string.Concat(StringTable.CachedString1969(), name, StringTable.CachedString1972());
                            result.AddNote(string.Concat(name, StringTable.CachedString1937()), path, null, item.Value, item.Path, Severity.AddedEmpty, message);
                        }
                        if (options.EnableCache && !string.IsNullOrWhiteSpace(item.Value?.ToString()))
                        {
                            var message = string.Format(StringTable.CachedString1973(), name, item.Value);
                            result.AddNote(string.Concat(name, StringTable.CachedString1937()), path, null, item.Value, item.Path, Severity.Added, message);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Stores a note as a ValueHolder. k is the name, l the group (the dictionary path), m the
        /// old value, n the new value kept in DefaultValue, o the item path stored as Category, p
        /// the kind, and q the message stored as Label.
        /// </summary>
        private static void AddNote(this List<INoted> j, string k, string l, object m, object n, string o, Severity p, string q = null)
        {
            var holder = new ValueHolder();
            holder.Name = k;
            holder.Label = q;
            holder.Group = l;
            holder.Value = m;
            holder.Category = o;
            holder.DefaultValue = n;
            holder.Kind = p;
            j.Add(holder);
        }

        /// <summary>
        /// Copies the Secondary list of the first ResultSet in the entity's Origin; null when there
        /// is no ResultSet or the list is missing.
        /// </summary>
        public static List<Element2> GetOptionList(this IEntity j)
        {
            var resultSet = j?.Origin?.FirstOrDefault(x => x is ResultSet) as ResultSet;
            return resultSet?.Secondary?.ToList();
        }

        /// <summary>
        /// Appends Text350 and j to the base label when j is non-empty; otherwise the base label is
        /// returned as is.
        /// </summary>
        public static string BuildLabel(string j = null)
        {
            var label = StringTable.CachedString1974();
            if (!string.IsNullOrEmpty(j)) label = label + StringTable.Text350() + j;
            return label;
        }

        /// <summary>
        /// Keeps the first entity for each title, in input order. Entities without a title share
        /// the null key, so all of them collapse to the first one.
        /// </summary>
        public static List<IEntity> DistinctByKey(this IEnumerable<IEntity> j)
            => j.GroupBy(x => GetTitle(x)).Select(x => x.First()).ToList();

        /// <summary>
        /// Returns the Payload2 of the RecordEntry when it is a string; other payload types give
        /// null.
        /// </summary>
        public static string GetTitle(this IEntity j)
            => (j != null ? GetEntry(j)?.Payload2 : null) as string;

        /// <summary>
        /// Returns false with a null list when the input is null, when a point has a NaN or a
        /// component at or below 1e-6, or when a point has Y above Z. Otherwise exact duplicates
        /// are dropped, keeping the first, and the rest are sorted by X. For example, (2,1,3),
        /// (1,1,2), (2,1,3) gives (1,1,2), (2,1,3) and logs an Info line.
        /// </summary>
        public static PairHolder<bool, List<Coordinate>> ValidateCoordinates(this List<Coordinate> j)
        {
            if (j == null)
            {
                Logger.Warning(StringTable.CachedString1975());
                return new PairHolder<bool, List<Coordinate>> { First = false, Second = null };
            }
            // The 1e-6 floor rejects zero and negative coordinates as well as NaN.
            if (j.Any(x => double.IsNaN(x.X) || double.IsNaN(x.Y) || double.IsNaN(x.Z) || x.X <= 1e-06 || x.Y <= 1e-06 || x.Z <= 1e-06))
            {
                Logger.Warning(StringTable.CachedString1976());
                return new PairHolder<bool, List<Coordinate>> { First = false, Second = null };
            }
            if (j.Any(x => x.Y > x.Z))
            {
                Logger.Warning(StringTable.CachedString1977());
                return new PairHolder<bool, List<Coordinate>> { First = false, Second = null };
            }

            var distinct = j.GroupBy(x => (x.X, x.Y, x.Z)).Select(x => x.First()).ToList();
            if (distinct.Count != j.Count) Logger.Info(StringTable.CachedString1978());

            // OrderBy is stable, so points with equal X keep their input order.
            return new PairHolder<bool, List<Coordinate>> { First = true, Second = distinct.OrderBy(x => x.X).ToList() };
        }

        /// <summary>
        /// Reads the Format of the entity's RecordEntry; null when the entity or the entry is
        /// missing.
        /// </summary>
        public static string GetUnit(this IEntity j)
        {
            if (j == null) return null;
            return GetEntry(j)?.Format;
        }

        /// <summary>
        /// Treats the entry's Title as a file path.
        /// </summary>
        public static XDocument LoadDocument(this NamedEntry t)
        {
            if (t == null) return null;
            return t.Title.LoadDocumentFromPath();
        }

        /// <summary>
        /// Opens the file as structured storage through a non-public static member located by
        /// reflection. It parses the first stream whose name matches a fixed string as UTF-8 XML,
        /// then calls a second non-public member on the storage root. A missing file is logged and
        /// gives null, and so does a parse failure.
        /// </summary>
        public static XDocument LoadDocumentFromPath(this string filename)
        {
            if (string.IsNullOrWhiteSpace(filename)) return null;
            if (!System.IO.File.Exists(filename))
            {
                Logger.Error(StringTable.CachedString1979() + filename + StringTable.Text166());
                return null;
            }

            // Passing null as the target makes InvokeMember call a static member. The mode, access
            // and share arguments open the file for reading while allowing other readers.
            var qInfo = (StorageInfo)GetInternalMethod(null, StringTable.CachedString1980(), filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            if (qInfo != null)
            {
                XDocument doc = null;
                var streams = qInfo.GetStreams();

                foreach (StreamInfo streamInfo in streams)
                {
                    if (streamInfo.Name.Equals(StringTable.CachedString1981()))
                    {
                        var byteArray = ReadFullFromStream(streamInfo);

                        try { doc = XDocument.Parse(System.Text.Encoding.UTF8.GetString(byteArray)); }
                        catch
                        {
                            Logger.Error(StringTable.CachedString1982() + filename + StringTable.CachedString1983());
                            return null;
                        }
                        // Only the first matching stream is parsed.
                        break;
                    }
                }

                // This runs on the storage whether or not a matching stream was found; doc stays
                // null in the latter case.
                InvokeInternalStorageInfoMethod(qInfo);

                return doc;
            }

            return null;
        }

        /// <summary>
        /// Resolves a type by name from the System.IO.Packaging assembly, throwing if the type is
        /// absent. It then invokes the named member with flags that admit public or non-public,
        /// static or instance members.
        /// </summary>
        private static object GetInternalMethod(StorageInfo mco, string method, params object[] methodArgs)
        {
            var bindFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance
               | BindingFlags.Static | BindingFlags.InvokeMethod;
            return typeof(StorageInfo).Assembly.GetType(StringTable.CachedString1984(), true, false)
                .InvokeMember(method, bindFlags, null, mco, methodArgs);
        }

        /// <summary>
        /// Allocates a buffer of the stream's full Length and fills it with a single Read call.
        /// </summary>
        private static byte[] ReadFullFromStream(StreamInfo streamInfo)
        {
            byte[] result = null;
            try
            {
                using (System.IO.Stream readStream = streamInfo.GetStream(System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    result = new byte[readStream.Length];
                    readStream.Read(result, 0, result.Length);
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                result = null;
            }
        }

        /// <summary>
        /// Invokes the second non-public member on the given storage with no arguments.
        /// </summary>
        private static void InvokeInternalStorageInfoMethod(StorageInfo ownerStorageInfo)
        {
            GetInternalMethod(ownerStorageInfo, StringTable.CachedString1985());
        }

        /// <summary>
        /// Per-type cache of GetSerializableProperties results, shared across calls for the
        /// lifetime of the process.
        /// </summary>
        private static Dictionary<Type, IEnumerable<PropertyInfo>> SerializablePropertyCache = new Dictionary<Type, IEnumerable<PropertyInfo>>();

        /// <summary>
        /// Merges the TypeEntries indexed under one FileIndex key into a fresh TemplateSettings. It
        /// then sets Mappings from the TypeBinding items under a second key and stamps a fixed
        /// Description.
        /// </summary>
        public static TemplateSettings CreateModelCatalog()
        {
            var settings = ModelExtensions.MergeNodes(new TemplateSettings(),
                FileIndex.GetAllItems(StringTable.CachedString1938()).Where(x => x is TypeEntries).Cast<TypeEntries>(), true);

            var bindings = FileIndex.GetAllItems(StringTable.CachedString1939()).Where(x => x is TypeBinding).Cast<TypeBinding>().ToList();
            if (bindings != null) settings.Mappings = bindings;

            settings.Description = StringTable.CachedString1940();
            return settings;
        }

        /// <summary>
        /// Fills a string-table pattern with both parts; null when either part is blank.
        /// </summary>
        public static string FormatWith(this string j, string k)
        {
            if (string.IsNullOrWhiteSpace(j) || string.IsNullOrWhiteSpace(k)) return null;
            return string.Format(StringTable.CachedString1946(), j, k);
        }

        /// <summary>
        /// Lists a type's writable properties of simple types (enum, double, int, string, long,
        /// bool, short). The list is computed once per type, and later calls are served from
        /// SerializablePropertyCache. DeclaredOnly skips inherited properties, except that IEntity
        /// types first get one named property looked up across the whole hierarchy. For example, a
        /// type with a settable string Name, a settable List&lt;int&gt; Items and a get-only int
        /// Count yields just Name.
        /// </summary>
        public static IEnumerable<PropertyInfo> GetSerializableProperties(this Type j)
        {
            if (j == null) return null;
            if (SerializablePropertyCache.ContainsKey(j)) return SerializablePropertyCache[j];

            var properties = new List<PropertyInfo>();
            if (typeof(IEntity).IsAssignableFrom(j)) properties.Add(j.GetProperty(StringTable.Text117()));
            properties.AddRange(j.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public));

            // Walking backwards lets RemoveAt drop entries without shifting the ones still to be
            // checked.
            for (var i = properties.Count - 1; i >= 0; i--)
            {
                var property = properties[i];
                if (property.GetSetMethod() == null)
                {
                    properties.RemoveAt(i);
                    continue;
                }
                var type = property.PropertyType;
                if (!type.IsEnum && type != typeof(double) && type != typeof(int) && type != typeof(string)
                    && type != typeof(long) && type != typeof(bool) && type != typeof(short))
                    properties.RemoveAt(i);
            }

            SerializablePropertyCache.Add(j, properties);
            return properties;
        }

        /// <summary>
        /// Falls back to the Text of Begin for an ISpan whose RecordEntry has no Source.
        /// </summary>
        public static string GetName(this IEntity j)
        {
            var name = j != null ? GetEntry(j)?.Source : null;
            if (string.IsNullOrWhiteSpace(name) && j is ISpan span)
                name = span.Begin.Text;
            return name;
        }

        /// <summary>
        /// Returns the Size of the RecordEntry, or -1 when the entity or the entry is missing.
        /// </summary>
        public static long GetSequenceNumber(this IEntity j)
        {
            if (j == null) return -1;
            var entry = GetEntry(j);
            if (entry != null) return entry.Size;
            return -1;
        }

        /// <summary>
        /// Returns the text before the first separator, trimmed. It gives null when the text is
        /// blank, lacks the separator or starts with it. For example, with the separator at index
        /// 4, characters 0 to 3 are returned trimmed.
        /// </summary>
        public static string GetPrefixText(this string j)
        {
            if (string.IsNullOrWhiteSpace(j)) return null;
            var index = j.IndexOf(StringTable.Text312());
            if (index <= 0) return null;
            return j.Substring(0, index).Trim();
        }

        /// <summary>
        /// Returns the text after the first separator, trimmed, starting at index + 1, one
        /// character past the separator's position. The same null cases as GetPrefixText apply.
        /// </summary>
        public static string GetSuffixText(this string j)
        {
            if (string.IsNullOrWhiteSpace(j)) return null;
            var index = j.IndexOf(StringTable.Text312());
            if (index <= 0) return null;
            return j.Substring(index + 1).Trim();
        }

        /// <summary>
        /// Central accessor for the metadata record: the first RecordEntry in the entity's Origin.
        /// GetPrefix, GetSuffix, GetName, GetTag, GetTitle, GetUnit and GetSequenceNumber read
        /// their fields from it.
        /// </summary>
        public static RecordEntry GetEntry(this IEntity j)
        {
            return j?.Origin?.FirstOrDefault(x => x is RecordEntry) as RecordEntry;
        }


        /// <summary>
        /// Reads a mode value from the binding through LookupValue, lower-cases it and picks a
        /// curve: the computed item curve, the offset curve, a line halfway between the two, or the
        /// Pivot. A missing or unrecognised mode is logged as an error and also falls back to the
        /// Pivot.
        /// </summary>
        public static Curve2 ResolveValue(this IPivotBinding j)
        {
            if (j == null) return null;
            var mode = LookupValue(j, StringTable.CachedString1986())?.ToString().ToLower();

            if (mode == StringTable.CachedString1987()) return SectionExtensions.ComputeItemResult(j);
            if (mode == StringTable.CachedString1988()) return SectionExtensions.GetOffsetCurve(j);
            if (mode == StringTable.CachedString1989())
            {
                var itemCurve = SectionExtensions.ComputeItemResult(j);
                var offsetCurve = SectionExtensions.GetOffsetCurve(j);
                // The midline joins the average of the two curves' GetValue points to the average
                // of their EndPoint points; for example, (0,0,0) and (0,2,0) average to (0,1,0).
                Vector3D first = (GeometryExtensions3.GetValue(itemCurve) + GeometryExtensions3.GetValue(offsetCurve)) * 0.5;
                Vector3D second = (GeometryExtensions3.EndPoint(itemCurve) + GeometryExtensions3.EndPoint(offsetCurve)) * 0.5;
                return new LineSegment { First = first, Second = second };
            }
            if (mode == StringTable.CachedString1990()) return j.Pivot;

            Logger.Error(StringTable.CachedString1991());
            return j.Pivot;
        }
    }
}
