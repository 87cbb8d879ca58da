using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Fentetor.Data;
using App.Codes;
using App.ElementExport;
using App.Strings;
using ElementHelpers;
using ElementModel;
using KeyHelpers;
using ScheduleModel;
using static Fentetor.App;

namespace RevitTagging
{
    /// <summary>
    /// The review rows of a tagging run and the group code of a tag group style.
    /// </summary>
    public static partial class TagExtensions4
    {
        public static List<TagViewEntry> ToTagRecords(this List<TagElement> tags)
        {
            var result = new List<TagViewEntry>();
            foreach (var one in tags)
            {
                var entry = ToTagRecord(one);
                var oldRecord = TagExtensions3.GetLeaderData(one).Target;
                entry.LeaderSettings = oldRecord;
                result.Add(entry);
            }
            return result;
        }

        private static TagViewEntry ToTagRecord(this TagElement tag)
        {
            List<ElementKey> hosts = new List<ElementKey>();
            if (tag is ItemRecord itemRecord && itemRecord.GetCenters().Any())
            {
                hosts = itemRecord.GetCenters().Select(item => ActiveViewAccessor.GetElementKey(item)).ToList();
            }
            else
            {
                hosts.Add(ActiveViewAccessor.GetKey(tag));
            }

            int clashCount = tag.GetClashes().GetElementClashes()
                .Concat<ClashItem>(tag.GetClashes().GetLinkClashes())
                .Concat<ClashItem>(tag.GetClashes().GetTagClashes())
                .Count();

            var doc = cFe.Document;
            var tagEle = doc.GetElement(TagExtensions3.GetLeaderData(tag)?.TargetId);
            var splitted = TagExtensions3.GetTypeName(tagEle).Split(':');

            var entry = new TagViewEntry
            {
                Hosts = hosts,
                TagElementId = tagEle.Id,
                TagStyle = tag,
                ElementClashCount = clashCount,
                ViewName = TagExtensions3.GetOwnerView(tagEle)?.Name,
                CategoryName = tagEle.Category?.Name,
                TagClashCount = TagExtensions3.GetLeaderCount(tag),
                FamilyName = splitted.First(),
                TypeName = splitted.Last()
            };
            return entry;
        }

        public static int ToGroupStyleCode(this TagGroupStyle style)
        {
            switch (style)
            {
                case TagGroupStyle.Room: return 0;
                case TagGroupStyle.Space: return 1;
                case TagGroupStyle.Distance: return 2;
                default: return 4;
            }
        }
    }
}
