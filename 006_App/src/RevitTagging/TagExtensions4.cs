using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Fentetor.App;
using Fentetor.Data;
using App.Codes;
using App.ElementExport;
using App.Strings;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using KeyHelpers;
using ScheduleModel;

namespace RevitTagging
{
    public static partial class TagExtensions4
    {
        public static List<TagViewEntry> BuildTagRecords(
            this List<TagElement> tags,
            List<TagRecord> records,
            FilterSet filterSet,
            Dictionary<ElementId, double> offsets
        )
        {
            var result = new List<TagViewEntry>();

            var count = tags.Count;
            for (int z = 0; z < count; z++)
            {
                var record = records[z];
                var tag = tags[z];
                var elementId = record.GetElementId();
                GateChecks.SetStatus(string.Format(StringTable.LazyString355(), elementId));

                if (GateChecks.UpdateProgress(StringTable.LazyString356(), z, count))
                    break;

                var hosts = new List<ElementKey>();
                if (tag is ItemRecord itemRecord)
                {
                    hosts = itemRecord.GetItems()
                        .Select(x => ActiveViewAccessor.GetKey(x))
                        .ToList();
                }
                else
                {
                    hosts.Add(ActiveViewAccessor.GetKey(tag.GetPrimaryItem()));
                }

                if (!offsets.TryGetValue(elementId, out double offset))
                    offset = 0.0;

                var entry = BuildTagRecord(tag, record, hosts, offset);
                result.Add(entry);
            }

            return result;
        }

        private static TagViewEntry BuildTagRecord(
            this TagElement tag,
            TagRecord record,
            List<ElementKey> hosts,
            double offset
        )
        {
            int clashCount = tag.GetClashSet().GetHostClashes()
                .Concat<ClashItem>(tag.GetClashSet().GetLinkClashes())
                .Concat<ClashItem>(tag.GetClashSet().GetTagClashes())
                .Count();

            var doc = RevitContext.ActiveDocument;
            var tagElement = doc.GetElement(TagExtensions3.GetLeaderData(tag).TagId);
            var splitted = TagExtensions3.GetTypeName(tagElement).Split(':');
            var entry = new TagViewEntry
            {
                Hosts = hosts,
                TagElementId = tagElement.Id,
                LeaderSettings = record,
                TagStyle = tag,
                CategoryName = tagElement.Category?.Name,
                ElementClashCount = clashCount,
                ViewName = TagExtensions3.GetOwnerView(tagElement)?.Name,
                TagClashCount = TagExtensions3.GetLeaderCount(tag),
                FamilyName = splitted.First(),
                TypeName = splitted.Last(),
                Offset = Math.Max(offset, 0d)
            };

            return entry;
        }

        public static List<TagElement> ToTagModels(
            this List<TagRecord> records,
            FilterSet filterSet
        )
        {
            var lookup = filterSet.BuildTagLookup();

            return records
                .Select(record => record.CreateTagModel(filterSet, lookup))
                .Where(tag => tag != null)
                .ToList();
        }
    }
}
