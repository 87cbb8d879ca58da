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

            // Target types with no serializable properties are left untouched, and the input
            // instance itself is returned.
            if (MetadataExtensions.GetSerializableProperties(json.TargetType) == null)
            {
                return json;
            }

            TypeEntries modJson = Cloner.Clone(json);
            if (modJson.Entries == null)
            {
                modJson.Entries = new List<IRecord>();
            }
            else
            {
                // The entries list is copied so that adding and removing below never alters the
                // list held by the input, which stays unchanged.
                modJson.Entries = new List<IRecord>(json.Entries);
            }

            foreach (IRecord newProp in lProps)
            {
                Type newPropType = newProp.GetType();
                // A match needs both the same Code and the exact same runtime type, so two records
                // sharing a Code but of different record classes are kept side by side.
                IRecord foundProp = modJson.Entries.Find(f => f.Code == newProp.Code && f.GetType() == newPropType);
                if (foundProp == null)
                {
                    modJson.Entries.Add(newProp);
                }
                else
                {
                    // The merged or replacing record is removed and then appended, so it moves to
                    // the end of the list rather than keeping its position.
                    modJson.Entries.Remove(foundProp);

                    if (bUseReferenceJson)
                    {
                        // With the reference flag, the existing record keeps all its values and
                        // only gains the incoming tags; without it, the incoming record replaces
                        // it whole.
                        IRecord modProp = Cloner.Clone(foundProp);
                        // A fresh set is built before the union so the clone does not share, and
                        // then mutate, the tag set of the existing record.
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

            TemplateSettings modJson = Cloner.Clone(json);
            if (modJson.Rules == null)
            {
                modJson.Rules = new List<TypeEntries>();
            }
            else
            {
                modJson.Rules = new List<TypeEntries>(modJson.Rules);
            }

            foreach (TypeEntries propList_ in lGrpOfProps)
            {
                TypeEntries foundGrpOfProps = modJson.Rules.Find(f => f.TargetType == propList_.TargetType);
                if (foundGrpOfProps == null)
                {
                    modJson.Rules.Add(propList_);
                }
                else
                {
                    // With the reference flag the entries are merged into the existing rule;
                    // otherwise the incoming rule replaces the existing one entirely.
                    if (bUseReferenceJson)
                    {
                        modJson.Rules.Add(foundGrpOfProps.MergeNodeAttributes(propList_.Entries, true));
                    }
                    else
                    {
                        modJson.Rules.Add(propList_);
                    }

                    // Removal runs after the add, but it still takes out the earlier matched rule,
                    // because Find returned that first occurrence. A later item of the same type
                    // in the input then merges against the rule just added.
                    modJson.Rules.Remove(foundGrpOfProps);
                }
            }

            return modJson;
        }

        public static ConfigRoot EnsureRoot(this ConfigRoot f)
        {
            if (f == null)
            {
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
