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

        private static TagViewEntry BuildTagRecord(
            this TagElement tag,
            TagRecord record,
            List<ElementKey> hosts,
            double offset
        )
        {
            int clashCount = tag.GetClashes().GetElementClashes()
                .Concat<ClashItem>(tag.GetClashes().GetLinkClashes())
                .Concat<ClashItem>(tag.GetClashes().GetTagClashes())
                .Count();

            var doc = cFe.Document;
            var tagElement = doc.GetElement(TagExtensions3.GetLeaderData(tag).TargetId);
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
