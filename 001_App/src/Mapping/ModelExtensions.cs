/*
 * Extension methods that produce edited copies of configuration and entity objects. They merge or
 * remove typed record entries in template settings, load project files into an entry list, set
 * key/value arguments, tags and identity records on entities, and transform span geometry. The
 * common pattern is this: a null receiver returns null, missing or empty arguments return the
 * receiver unchanged, and otherwise the receiver is deep-cloned with Cloner and the affected
 * collection is rebuilt before it is edited. Several methods delegate to others:
 * MergeTypeAttributes and MergeNodes use MergeNodeAttributes, RemoveAttributesForType uses
 * RemoveAttributesByName, AddDirectoryFiles and AddFile end in AddFiles, and AddNodeFrom ends in
 * AddLongValue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using App.Records;
using Diagnostics;
using Geo.AngleUnits;
using Geometry;
using Model.Groups;
using Model.Ports;
using Options;
using Records;
using Resources;
using IRecord = App.Records.IRecord;

namespace Mapping
{
    /// <summary>
    /// Entends methods for groups of PropertyGroups.
    /// </summary>
    public static partial class ModelExtensions
    {
        // --------------------------------------------------------------------------------------------------------------------------------
        // add to a json to modify ...

        //add a propertylist ...
        public static TemplateSettings MergeTypeAttributes(this TemplateSettings json, Type propListType, IEnumerable<IRecord> lProps, bool bUseReferenceJson = true)
        {
            if (json == null)
            {
                return null;
            }
            // Count() enumerates lProps here, and a lazy sequence is enumerated again when it is
            // copied or merged below.
            if (propListType == null
                || lProps == null || lProps.Count() == 0)
            {
                return json;
            }

            TemplateSettings modJson = Cloner.DeepClone(json);
            // Rules is rebuilt as a new list holding the same TypeEntries objects, so the Remove
            // and Add below change only the copy's list and not the caller's.
            modJson.Rules = new List<TypeEntries>(json.Rules);

            // If no entry exists for the type, a new one is appended with its own copy of lProps.
            // Otherwise the found entry is replaced by its merge, which moves that type to the end
            // of Rules.
            TypeEntries foundPropList = MetadataExtensions.FindEntryByType(modJson, propListType);
            if (foundPropList == null)
            {
                modJson.Rules.Add(
                    new TypeEntries()
                    {
                        TargetType = propListType,
                        Entries = new List<IRecord>(lProps)
                    });
            }
            else {
                modJson.Rules.Remove(foundPropList);
                modJson.Rules.Add(foundPropList.MergeNodeAttributes(lProps, bUseReferenceJson));
            }

            return modJson;
        }


        // --------------------------------------------------------------------------------------------------------------------------------
        // add items from files ...

        public static EntryList AddDirectoryFiles(this EntryList json, string fullPath, bool bOnlyCurDir = false)
        {
            if (json == null)
            {
                return null;
            }
            // A null, empty or nonexistent directory leaves the list as it was, with no error
            // logged.
            if (string.IsNullOrEmpty(fullPath) || !Directory.Exists(fullPath))
            {
                return json;
            }

            var dirInfo = new DirectoryInfo(fullPath);
            // The search is recursive unless bOnlyCurDir asks for the top directory only.
            var searchOpt = System.IO.SearchOption.AllDirectories;
            if (bOnlyCurDir)
            {
                searchOpt = System.IO.SearchOption.TopDirectoryOnly;
            }
            var files = dirInfo.GetFiles(StringTable.FileSearchPattern(), searchOpt);

            return AddFiles(json, files.Select(f => f.FullName));
        }

        public static EntryList AddFile(this EntryList json, string fileToAdd)
        {
            return AddFiles(json, new List<string>() { fileToAdd });
        }

        public static EntryList AddFiles(this EntryList json, IEnumerable<string> lfiles)
        {
            if (json == null)
            {
                return null;
            }
            var excelWbs = new List<NamedEntry>();
            foreach (var file in lfiles)
            {
                // A file is skipped when an existing entry's Title equals its path exactly. A path
                // repeated within lfiles is checked only against the existing entries, so each
                // repeat is loaded again.
                if (json.Entries == null || !json.Entries.Any(f => f.Title == file))
                {
                    // Files that LoadProject cannot turn into an entry (null result) are silently
                    // dropped.
                    var excelWb = ObjectFactory.LoadProject(file);
                    if (excelWb != null)
                    {
                        excelWbs.Add(excelWb);
                    }
                }
            }

            // When nothing new was loaded, the same instance is returned rather than a clone.
            if (excelWbs.Count == 0)
            {
                return json;
            }

            var newSLvl = Cloner.DeepClone(json);
            // Newly loaded entries come first and the existing ones follow. For example, existing
            // [A] plus files B and C gives [B, C, A].
            newSLvl.Entries = excelWbs;
            if (json.Entries != null)
            {
                newSLvl.Entries.AddRange(json.Entries);
            }
            return newSLvl;
        }

        //-------------------------------------------------

        public static NestedOptions EnsureOptions(this NestedOptions f)
        {
            // A null options object is replaced by a default one and a warning is logged. A
            // non-null one is returned as the same instance.
            if (f == null)
            {
                Logger.LogWarning(StringTable.MissingOptionsMessage());

                f = new NestedOptions();
            }
            return f;
        }

        public static StyleBinding SetValueFromBinder(this StyleBinding f, Vector3 cad_schema)
        {
            if (f == null)
                return null;

            var fNew = Cloner.DeepClone(f);
            // The dynamic cast makes the TranslateBy overload be chosen from Style's runtime type.
            // A type with no matching overload fails at run time, not at compile time.
            fNew.Style = GeometryExtensions2.TranslateBy((dynamic)fNew.Style, cad_schema);
            return fNew;
        }

        // --------------------------------------------------------------------------------------------------------------------------------

        public static IEntity RemoveStructureNodes(this IEntity f)
        {
            if (f == null)
            {
                return null;
            }

            if (f.Origin == null)
                return f;

            // A clone is made only when RecordEntry components exist. Otherwise the original
            // instance comes back, so callers cannot rely on getting a copy.
            if (f.Origin.Any(item => item is RecordEntry))
            {
                var fNew = Cloner.DeepClone(f);
                fNew.Origin = new TypeKeyedCollection(f.Origin.Where(item => !(item is RecordEntry)).ToList());
                return fNew;
            }
            return f;
        }

        public static TypeEntries RemoveAttributesByName(this TypeEntries json, IEnumerable<string> lGrpKind_query)
        {
            if (json == null)
            {
                return null;
            }
            // A null TargetType or Entries returns the input unchanged, even when names to remove
            // were given.
            if (json.TargetType == null || json.Entries == null
                || lGrpKind_query == null || lGrpKind_query.Count() == 0)
            {
                return json;
            }

            var newJson = Cloner.DeepClone(json);
            // An entry is kept only if its Code differs from every query name. For example, codes
            // [a, b, c] with query [b] give [a, c].
            newJson.Entries = json.Entries.Where(e => lGrpKind_query.All(f_query => e.Code != f_query)).ToList();

            return newJson;
        }

        // remove item(s) from a PropertyListGroup
        public static TemplateSettings RemoveAttributesForType(this TemplateSettings json, Type propListType, IEnumerable<string> lProps)
        {
            if (json == null)
            {
                return null;
            }
            if (propListType == null
                || lProps == null || lProps.Count() == 0)
            {
                return json;
            }

            // The group is found by exact Type equality. If no group matches, the input is
            // returned uncloned.
            TypeEntries foundItemGrp = json.Rules.Find(f => f.TargetType == propListType);
            if (foundItemGrp == null)
            {
                return json;
            }

            TemplateSettings modJson = Cloner.DeepClone(json);

            modJson.Rules = new List<TypeEntries>(json.Rules);
            modJson.Rules.Remove(foundItemGrp);

            // The reduced group is appended, so that type moves to the end of Rules.
            modJson.Rules.Add(foundItemGrp.RemoveAttributesByName(lProps));

            return modJson;
        }

        //remove a propertyGroup from a group
        public static TemplateSettings RemoveTypes(this TemplateSettings json, IEnumerable<Type> lTypes)
        {
            if (json == null)
            {
                return null;
            }
            if (json.Rules == null)
            {
                return json;
            }

            TemplateSettings modJson = Cloner.DeepClone(json);

            // Each rule is kept only if its TargetType matches none of lTypes. An empty lTypes
            // keeps every rule, but a clone is still returned.
            modJson.Rules = json.Rules.Where(f => lTypes.All(f_query => f.TargetType != f_query)).ToList();

            return modJson;
        }

        // --------------------------------------------------------------------------------------------------------------------------------

        public static IEntity AddLongValue(this IEntity pDbRepositoryInst, long schemaId, string schemaName = "")
        {
            if (pDbRepositoryInst == null)
            {
                Logger.LogError(StringTable.NullEntityMessage());
                return null;
            }

            // The id and name are wrapped in an IdentityRecord, which is attached through
            // ObjectExtensions.AddComponent with its flag set to true.
            var recordSchema = new IdentityRecord(schemaId, schemaName);
            return ObjectExtensions.AddComponent(pDbRepositoryInst, recordSchema, true);
        }

        public static IEntity AddNodeFrom(this IEntity pDbRepositoryInst, IEntity host_pDbRepositoryInst)
        {
            if (pDbRepositoryInst == null)
            {
                Logger.LogError(StringTable.NullEntityMessage());
                return null;
            }
            if (host_pDbRepositoryInst == null)
            {
                Logger.LogError(StringTable.NullSourceMessage());
                return null;
            }

            // The source entity is converted to a RecordEntry. If that conversion gives null, the
            // event is logged as info and the target is returned unchanged instead of failing.
            var recordEntry = Cloner.ConvertTo<RecordEntry>(host_pDbRepositoryInst, null);
            if (recordEntry == null)
            {
                Logger.LogInfo(string.Format(StringTable.MissingRecordFormat(), pDbRepositoryInst.Id));
                return pDbRepositoryInst;
            }

            // The record's Size becomes the identity id and its Message becomes the identity name.
            return AddLongValue(pDbRepositoryInst, recordEntry.Size, recordEntry.Message);
        }

        // --------------------------------------------------------------------------------------------------------------------------------

        // add specified pair of key-value
        public static IEntity SetArgument(this IEntity f, string keyName, object value)
        {
            if (f == null)
                return null;

            // The new pair is placed first. Existing items follow it, except those with the same
            // Name, so the key is replaced rather than duplicated. For example, items [(x, 1), (y,
            // 2)] with SetArgument("x", 5) give [(x, 5), (y, 2)].
            var lOfObj = new List<KeyValueItem> { new KeyValueItem(keyName, value, StringTable.Text010(), StringTable.Text010(), false) };

            var srcCADWrInfo = f.Origin.FirstOrDefault(item => item is ItemList) as ItemList;
            if (srcCADWrInfo != null)
            {
                foreach (var item in srcCADWrInfo.Items)
                {
                    // remove old value
                    if (item.Name != keyName)
                        lOfObj.Add(item);
                }
            }

            var newCADWrInfo = new ItemList { Items = lOfObj };

            var newJson = Cloner.DeepClone(f);
            // Every ItemList component is removed from the clone's Origin and a single merged
            // ItemList is added back.
            newJson.Origin = new TypeKeyedCollection(f.Origin.Where(e => !(e is ItemList)).ToList());
            newJson.Origin.Add(newCADWrInfo);
            return newJson;
        }

        public static IEntity SetArguments(this IEntity f, List<string> lKeyName, List<object> lValue)
        {
            if (f == null)
                return null;

            // Keys and values are paired by position, so a length mismatch is logged and the
            // original entity is returned untouched.
            if (lKeyName.Count != lValue.Count)
            {
                Logger.LogError(StringTable.CountMismatchMessage());
                return f;
            }

            // Zip pairs the key at index i with the value at index i. A key repeated within
            // lKeyName produces two items.
            var lOfObj = lKeyName.Zip(lValue, (key, value) =>
                            new KeyValueItem(key, value, StringTable.Text010(), StringTable.Text010(), false)).ToList();

            var wrInfo = f.Origin.FirstOrDefault(item => item is ItemList) as ItemList;
            if (wrInfo != null)
            {
                // Existing items survive only if their Name appears in none of the new keys.
                foreach (var item in wrInfo.Items)
                {
                    // remove old value
                    if (lKeyName.All(keyName => keyName != item.Name))
                        lOfObj.Add(item);
                }
            }

            var newCADWrInfo = new ItemList { Items = lOfObj };
            var newJson = Cloner.DeepClone(f);
            newJson.Origin = new TypeKeyedCollection(f.Origin.Where(item => !(item is ItemList)).ToList());
            newJson.Origin.Add(newCADWrInfo);
            return newJson;
        }

        public static IEntity AddTag(this IEntity f, string linkedTagLayout)
        {
            if (f == null)
                return null;

            var newJson = Cloner.DeepClone(f);
            // Tags is created on the clone when missing. Because it is a HashSet, adding a tag
            // that is already present leaves it unchanged.
            if (newJson.Tags == null)
                newJson.Tags = new HashSet<string>();

            newJson.Tags.Add(linkedTagLayout);
            return newJson;
        }

        // --------------------------------------------------------------------------------------------------------------------------------
        public static ISpan ApplyTransform(this ISpan f, Matrix4x4 pInternalToMetric, double step = 1e-06)
        {
            // The matrix must pass the rotation check within tolerance step. Unlike most methods
            // here, a failure returns null rather than the input.
            if (!GeometryExtensions3.IsRotationMatrix(pInternalToMetric, step))
            {
                Logger.LogError(StringTable.InvalidMatrixMessage());
                return null;
            }

            var newJson = Cloner.DeepClone(f);
            // Finish and Hold are transformed by different helpers, and a null stays null instead
            // of being transformed.
            newJson.Finish = newJson.Finish == null ? null : GeometryExtensions2.TransformItem(newJson.Finish, pInternalToMetric);
            newJson.Hold = newJson.Hold == null ? null : GeometryExtensions2.TransformBy(newJson.Hold, pInternalToMetric);

            return newJson;
        }

        // add items to PropertyListGroup
        public static TypeEntries MergeNodeAttributes(this TypeEntries json, IEnumerable<IRecord> lProps, bool bUseReferenceJson = true)
        {
            if (json == null)
            {
                return null;
            }
            if (json.TargetType == null
                || lProps == null || lProps.Count() == 0)
            {
                return json;
            }

            // Types for which GetSerializableProperties returns null take no merged entries, and
            // the input is returned unchanged.
            if (MetadataExtensions.GetSerializableProperties(json.TargetType) == null)
            {
                return json;
            }

            TypeEntries modJson = Cloner.DeepClone(json);
            if (modJson.Entries == null)
            {
                modJson.Entries = new List<IRecord>();
            }
            else
            {
                // The entries list is rebuilt so the Remove and Add calls below do not touch the
                // caller's list.
                modJson.Entries = new List<IRecord>(json.Entries);
            }

            foreach (IRecord newProp in lProps)
            {
                Type newPropType = newProp.GetType();
                // An existing record matches only if it has the same Code and the exact same
                // runtime type. Records that share a Code but differ in type are kept side by
                // side.
                IRecord foundProp = modJson.Entries.Find(f => f.Code == newProp.Code && f.GetType() == newPropType);
                if (foundProp == null)
                {
                    modJson.Entries.Add(newProp);
                }
                else
                {
                    // The matched record is removed and its replacement is appended, so merged
                    // records move to the end of Entries.
                    modJson.Entries.Remove(foundProp);

                    // With bUseReferenceJson set, the existing record is kept and only the Tags3
                    // sets are united. For example, existing {a} and new {b} become {a, b}.
                    // Without it, the new record replaces the old one wholesale.
                    if (bUseReferenceJson)
                    {
                        IRecord modProp = Cloner.DeepClone(foundProp);
                        modProp.Tags3 = new HashSet<string>(foundProp.Tags3);
                        modProp.Tags3.UnionWith(newProp.Tags3);
                        modJson.Entries.Add(modProp);
                    }
                    else
                    {
                        modJson.Entries.Add(newProp);
                    }
                }
            }

            return modJson;
        }

        // add items to a GroupOfPropLists
        public static TemplateSettings MergeNodes(this TemplateSettings json, IEnumerable<TypeEntries> lGrpOfProps, bool bUseReferenceJson = true)
        {
            if (json == null)
            {
                return null;
            }
            if (lGrpOfProps == null || lGrpOfProps.Count() == 0)
            {
                return json;
            }

            TemplateSettings modJson = Cloner.DeepClone(json);
            if (modJson.Rules == null)
            {
                modJson.Rules = new List<TypeEntries>();
            }
            else
            {
                // A fresh list is built from the clone's Rules so the groups can be added and
                // removed without sharing the list.
                modJson.Rules = new List<TypeEntries>(modJson.Rules);
            }

            foreach (TypeEntries propList_ in lGrpOfProps)
            {
                // Groups are matched by TargetType equality. Unmatched groups are appended as the
                // same objects, without a copy.
                TypeEntries foundGrpOfProps = modJson.Rules.Find(f => f.TargetType == propList_.TargetType);
                if (foundGrpOfProps == null)
                {
                    modJson.Rules.Add(propList_);
                }
                else
                {
                    if (bUseReferenceJson)
                    {
                        // The inner merge always uses reference mode, keeping existing records and
                        // uniting their tags.
                        modJson.Rules.Add(foundGrpOfProps.MergeNodeAttributes(propList_.Entries, true));
                    }
                    else
                    {
                        modJson.Rules.Add(propList_);
                    }

                    // The old group is removed after its replacement is appended, so the merged
                    // type ends up last in Rules.
                    modJson.Rules.Remove(foundGrpOfProps);
                }
            }

            return modJson;
        }

        public static ConfigRoot EnsureRoot(this ConfigRoot f)
        {
            if (f == null)
            {
                // A missing root is logged as a warning and replaced with a new root whose
                // Templates come from CreateModelCatalog.
                Logger.LogWarning(StringTable.MissingRootMessage());

                f = new ConfigRoot
                {
                    Templates = MetadataExtensions.CreateModelCatalog()
                };
            }
            return f;
        }
    }
}
