// TagExtensions4.GetTaggedIds/GetTaggedElement/GetTaggedElements/GetTaggedIdPairs: the tagged
// hosts the review's tag groups read.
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

            Document doc = cFe.Document;
            if (linkId != -1L)
            {
                var linkInstance = doc.GetElement(VectorConverter.ToElementId(linkId)) as RevitLinkInstance;
                doc = linkInstance?.GetLinkDocument();
            }
            return doc?.GetElement(VectorConverter.ToElementId(hostId));
        }

        public static List<Element> GetTaggedElements(this IndependentTag tag)
        {
            var eles = new List<Element>();
            var doc = cFe.Document;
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
