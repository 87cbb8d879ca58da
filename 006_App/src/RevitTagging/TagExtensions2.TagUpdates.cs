/*
 * Computes tag leader geometry and a preview of tag updates. CopyTagWithLeaders deep-copies a tag
 * element and moves its session geometry through a LeaderBuilder, rebuilding leader segments and
 * their lengths. PreviewTagUpdates opens a transaction and sorts each entry's Revit tag into a
 * TagCollections. It builds a center cache from the entries' tag styles, collects tag results and
 * writes the matching records and rebuilt sessions back onto the entries. It then rolls the
 * transaction back, so the document edits made on the way are discarded and only the changed
 * entries carry the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using App.Codes;
using App.ElementExport;
using App.Slots;
using App.Strings;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using KeyHelpers;
using RequestModel;
using ScheduleModel;
using x0656fa0a0eba7c1b;
using ModelBases;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {
        /// <summary>
        /// Process tag head position
        /// </summary>
        private static TagElement CopyTagWithLeaders(this TagElement tagElement, LeaderBuilder transform, ElementId elementId, FilterSet filterSet)
        {
            // The copy is transformed in place, so the caller's tag element and its session stay
            // as they were.
            var copy = tagElement.DeepCopy<TagElement>();

            // Calculate projections
            copy.GetSession().SetAnchorPoint(copy.GetSession().GetAnchorPoint().ApplyTransform(transform));
            // Length and area are recomputed from the transformed contour, so the stored metrics
            // match the moved shape rather than the original.
            GeometrySketch contour = copy.GetSession().GetContour().ApplyTransform(transform);

            // Calculate group contour
            copy.GetSession().SetContour(contour);
            copy.GetSession().SetContourLength(contour.GetLength());
            copy.GetSession().SetContourArea(contour.GetArea());

            Element element = filterSet.Criteria.GetDocument().GetElement(elementId);
            // A two-segment leader (head to elbow, elbow to leader end) is rebuilt only when the
            // element from the filter set's document passes IsValid and an elbow point exists;
            // otherwise the straight-leader branch below is tried.
            if (ActiveViewAccessor.IsValid(element) && copy.GetSession().GetElbowPoint() != null)
            {
                copy.GetSession().SetElbowPoint(copy.GetSession().GetElbowPoint().ApplyTransform(transform));
                // The leader end is moved by the same transform here instead of being recomputed
                // against the contour.
                copy.GetSession().SetLeaderEnd(copy.GetSession().GetLeaderEnd().ApplyTransform(transform));
                GeometryCurve elbowSegment = new GeometryCurve();
                elbowSegment.SetStart(copy.GetSession().GetElbowPoint());
                elbowSegment.SetEnd(copy.GetSession().GetLeaderEnd());
                copy.GetSession().SetElbowSegment(elbowSegment);
                copy.GetSession().SetElbowSegmentLength(copy.GetSession().GetElbowSegment().GetLength());

                copy.GetSession().SetHeadPoint(copy.GetSession().GetHeadPoint().ApplyTransform(transform));
                GeometryCurve headSegment = new GeometryCurve();
                headSegment.SetStart(copy.GetSession().GetHeadPoint());
                headSegment.SetEnd(copy.GetSession().GetElbowPoint());
                copy.GetSession().SetHeadSegment(headSegment);
                copy.GetSession().SetHeadSegmentLength(copy.GetSession().GetHeadSegment().GetLength());

                // Total leader length is the sum of both segments, e.g. head segment 2.0 plus
                // elbow segment 3.5 gives 5.5.
                copy.GetSession().SetLeaderLength(copy.GetSession().GetHeadSegmentLength() +
                    copy.GetSession().GetElbowSegmentLength());
            }
            else if (copy.GetSession().GetHeadPoint() != null)
            {
                // With no elbow, or when IsValid fails, only a head point is needed; if the head
                // point is also null, just the anchor and contour are moved.
                copy.GetSession().SetHeadPoint(copy.GetSession().GetHeadPoint().ApplyTransform(transform));
                GeometryCurve anchorToHead = new GeometryCurve();
                anchorToHead.SetStart(copy.GetSession().GetAnchorPoint());
                anchorToHead.SetEnd(copy.GetSession().GetHeadPoint());
                // The leader end becomes the first crossing, at tolerance 1e-06, between the
                // transformed contour and the line from anchor to head; First throws if they don't
                // cross.
                copy.GetSession().SetLeaderEnd(copy.GetSession().GetContour().IntersectWith(anchorToHead, false, 1e-06).First());
                GeometryCurve headSegment = new GeometryCurve();
                headSegment.SetStart(copy.GetSession().GetHeadPoint());
                headSegment.SetEnd(copy.GetSession().GetLeaderEnd());
                copy.GetSession().SetHeadSegment(headSegment);
                copy.GetSession().SetHeadSegmentLength(copy.GetSession().GetHeadSegment().GetLength());

                // With a straight leader, the leader length is the head segment alone.
                copy.GetSession().SetLeaderLength(copy.GetSession().GetHeadSegmentLength());
            }

            return copy;
        }

        private static void PreviewTagUpdates(this List<TagViewEntry> entries, FilterSet filterSet)
        {
            ClashSettings criteria = filterSet.Criteria;

            // The lookup is built before the transaction starts and is used later by
            // CreateTagModel.
            var tagLookup = TagExtensions4.BuildTagLookup(filterSet);

            using (Transaction transaction = new Transaction(Fentetor.App.cFe.Document, StringTable.LazyString314()))
            {
                KeyedCache cache = new KeyedCache();
                transaction.Start();

                TagCollections tags = new TagCollections();
                foreach (TagViewEntry entry in entries)
                {
                    Element element = criteria.GetDocument().GetElement(entry.TagElementId);

                    if (element is IndependentTag independentTag)
                    {
                        // Attached leaders are switched to Free inside the transaction, and the
                        // rollback at the end undoes this.
                        if (independentTag.LeaderEndCondition == LeaderEndCondition.Attached) independentTag.LeaderEndCondition = LeaderEndCondition.Free;
                        tags.GetTags().Add(independentTag);
                    }
                    else if (element is RoomTag roomTag) tags.GetRoomTags().Add(roomTag);
                    else if (element is SpaceTag spaceTag) tags.GetSpaceTags().Add(spaceTag);
                }

                // Centers are keyed by their element key, so a later entry whose center has the
                // same key replaces an earlier one in the cache.
                cache.Cache = new Dictionary<ElementKey, CenterBase>();
                Dictionary<ElementId, List<CenterBase>> centersByTag = new Dictionary<ElementId, List<CenterBase>>();
                foreach (TagViewEntry entry in entries)
                {
                    TagElement style = entry.TagStyle;

                    cache.Cache[ActiveViewAccessor.GetElementKey(style.GetCenter())] =
                        style.GetCenter();
                    // Each tag id collects every center added for it, including repeats from
                    // several entries with the same id.
                    centersByTag.AddToList(entry.TagElementId, style.GetCenter());

                    if (style is ItemRecord itemRecord)
                    {
                        // Item records add their own centers through Store, and planar elements
                        // through StoreAlt; other styles add only their main center.
                        itemRecord.GetCenters().ForEach(cache.Store);
                    }
                    else if (style is PlanarElement planarElement)
                    {
                        planarElement.GetCenters().ForEach(cache.StoreAlt);
                    }
                }

                List<TagRecord> records = TagExtensions3.CollectTagResults(tags, criteria, cache.Cache, centersByTag);
                // ToDictionary throws if two records share a TagElementId.
                Dictionary<ElementId, TagRecord> recordsById = records.ToDictionary(tagRecord => tagRecord.TagElementId, tagRecord => tagRecord);

                foreach (TagViewEntry entry in entries)
                {
                    // Entries without a matching record keep their existing leader settings and
                    // session.
                    if (recordsById.TryGetValue(entry.TagElementId, out TagRecord match))
                    {
                        entry.LeaderSettings = match;
                        TagSession session = TagExtensions4.CreateTagModel(match, filterSet, tagLookup)?.GetSession();
                        // The session is replaced only when CreateTagModel yields a model with a
                        // non-null session.
                        if (session != null) entry.TagStyle.SetSession(session);
                    }
                }

                // Rolling back discards all document changes; the preview result survives only on
                // the entries.
                transaction.RollBack();
            }
        }


    }
}
