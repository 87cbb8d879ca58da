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

        public static (long, long) GetTaggedIds(this Element element)
        {
            long hostId = -1;
            long linkId = -1;
            if (element is IndependentTag t)
            {
                LinkElementId l = null;
                foreach (var v in t.GetTaggedElementIds())
                {
                    l = v;
                    break;
                }
                linkId = CurveProvider.GetIdValue(l.LinkInstanceId);
                hostId = (linkId == -1)
                         ? CurveProvider.GetIdValue(l.HostElementId)
                         : CurveProvider.GetIdValue(l.LinkedElementId);
            }
            else if (element is SpaceTag s)
                hostId = CurveProvider.GetIdValue(s.Space.Id);
            else if (element is RoomTag r)
            {
                linkId = CurveProvider.GetIdValue(r.TaggedRoomId.LinkInstanceId);
                hostId = (linkId == -1)
                         ? CurveProvider.GetIdValue(r.TaggedRoomId.HostElementId)
                         : CurveProvider.GetIdValue(r.TaggedRoomId.LinkedElementId);
            }
            return (hostId, linkId);
        }

        public static Element GetTaggedElement(this Element element)
        {
            var pair = GetTaggedIds(element);
            long hostId = pair.Item1;
            long linkId = pair.Item2;

            Document doc = RevitContext.ActiveDocument;
            if (linkId != -1L)
            {
                var lEle = doc.GetElement(VectorConverter.ToElementId(linkId)) as RevitLinkInstance;
                doc = lEle?.GetLinkDocument();
            }
            return doc?.GetElement(VectorConverter.ToElementId(hostId));
        }

        public static List<Element> GetTaggedElements(this IndependentTag tag)
        {
            var eles = new List<Element>();
            var doc = RevitContext.ActiveDocument;
            var ids = GetTaggedIdPairs(tag);
            foreach (var (hostId, linkedId) in ids)
            {
                var source = doc;
                if (linkedId != -1L)
                    source = (source.GetElement(VectorConverter.ToElementId(linkedId)) as RevitLinkInstance)?.GetLinkDocument();

                var e = source?.GetElement(VectorConverter.ToElementId(hostId));
                if (e != null)
                    eles.Add(e);
            }
            return eles;
        }

        public static List<(long, long)> GetTaggedIdPairs(this IndependentTag tag)
        {
            var pairs = new List<(long, long)>();
            foreach (LinkElementId l in tag.GetTaggedElementIds())
            {
                var linkId = CurveProvider.GetIdValue(l.LinkInstanceId);
                var hostId = (linkId == -1)
                           ? CurveProvider.GetIdValue(l.HostElementId)
                           : CurveProvider.GetIdValue(l.LinkedElementId);
                pairs.Add((hostId, linkId));
            }
            return pairs;
        }
    }
}
