/*
 * Builds one view entry per tag by pairing each tag with the record at the same index, collecting
 * host keys and an offset for it, and passing them to BuildTagRecord. Each step logs the record's
 * element id, and GateChecks.ShouldAbort can end the loop early, so the result may hold fewer
 * entries than tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using static Fentetor.App;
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

            // Both lists are indexed by the same position, so records needs at least as many items
            // as tags.
            var count = tags.Count;
            for (int z = 0; z < count; z++)
            {
                var record = records[z];
                var tag = tags[z];
                var elementId = record.GetElementId();
                GateChecks.Log(string.Format(StringTable.LazyString355(), elementId));

                if (GateChecks.ShouldAbort(StringTable.LazyString356(), z, count))
                    break;

                var hosts = new List<ElementKey>();
                // ItemRecord tags give one host key per center; any other tag gives only its
                // primary item's key.
                if (tag is ItemRecord itemRecord)
                {
                    hosts = itemRecord.GetCenters()
                        .Select(x => ActiveViewAccessor.GetElementKey(x))
                        .ToList();
                }
                else
                {
                    hosts.Add(ActiveViewAccessor.GetElementKey(tag.GetPrimaryItem()));
                }

                // Elements with no entry in offsets use an offset of zero.
                if (!offsets.TryGetValue(elementId, out double offset))
                    offset = 0.0;

                var entry = BuildTagRecord(tag, record, hosts, offset);
                result.Add(entry);
            }

            return result;
        }
    }
}
