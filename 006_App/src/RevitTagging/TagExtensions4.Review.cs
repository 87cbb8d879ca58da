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
using SharedModels;

namespace RevitTagging
{
    /// <summary>
    /// The review's tag models of existing tags (the leader directions of BuildTagAssignments).
    /// </summary>
    public static partial class TagExtensions4
    {
        public static TagElement CreateTagModel(
            this TagRecord record,
            FilterSet filterSet,
            Dictionary<ElementKey, List<CenterBase>> lookup
        )
        {
            var first = record.GetCenters().FirstOrDefault();
            if (first == null) return null;

            var key = ActiveViewAccessor.GetElementKey(first);

            if (!lookup.TryGetValue(key, out var items))
                return null;

            var template = items.FirstOrDefault();
            if (template == null) return null;

            TagElement tag = new TagElement();
            if (template is GroupedElement)
            {
                var grouped = new ItemRecord();
                grouped.SetItems(items);
                tag = grouped;
            }
            else if (template is ConnectedElement)
            {
                var connected = new PlanarElement();
                connected.SetItems(items);
                tag = connected;
            }
            else if (template is ModelItem)
            {
                tag = new SolidElement();
            }

            tag.SetPrimaryItem(first);

            var doc = cFe.Document;
            var elementId = record.GetElementId();
            var element = doc.GetElement(elementId);

            if (element is IndependentTag independentTag && independentTag.MultiLeader)
            {
                var multiLeader = new ItemRecord();
                multiLeader.SetItems(record.GetCenters());
                multiLeader.SetPrimaryItem(record.GetCenters().FirstOrDefault());
                tag = multiLeader;
            }
            TagExtensions5.SetAttachedElementId(tag, elementId);
            tag.SetSession(record.ToTagSession());

            TagDictionaryHelper.UpdateTag(tag);

            ItemWrapper match = null;
            if (filterSet.Overrides.TryGetValue(ActiveViewAccessor.GetElementKey(tag.GetPrimaryItem()), out var source))
            {
                long typeId = CurveProvider.GetIdValue(element.GetTypeId());
                match = source.GetWrappers()
                    .FirstOrDefault(o => ActiveViewAccessor.GetTypeId(o.GetSource()) == typeId);
            }

            if (tag is ItemRecord itemRecord)
            {
                if (match != null)
                {
                    itemRecord.SetKind(TagExtensions3.ToTagOrientation(match.GetSource().GetCategoryKey()));
                }
                else if (tag.GetSession().GetLeaderEnd() != null)
                {
                    if (tag.GetSession().GetElbow() == null)
                        itemRecord.SetKind(TagKind.AnyModelDirection);
                    else
                        itemRecord.SetKind(TagKind.Horizontal);
                }
            }
            else if (tag is PlanarElement planar)
            {
                if (match != null)
                {
                    planar.SetSide(TagExtensions3.ToLeaderAttachment(match.GetSource().GetCategoryKey()));
                }
                else if (tag.GetSession().GetLeaderEnd() != null)
                {
                    planar.SetPlacement(LeaderAttachment.Free);
                }
            }
            else if (tag is SolidElement solid)
            {
                if (match != null)
                {
                    solid.SetPlacement(TagExtensions3.FlipLeaderSide(match.GetSource().GetCategoryKey()));
                }
                else if (tag.GetSession().GetLeaderEnd() != null)
                {
                    if (tag.GetSession().GetElbow() == null)
                        solid.SetPlacement(LeaderSide.Right);
                    else
                        solid.SetPlacement(LeaderSide.Left);
                }
            }

            return tag;
        }

        private static TagSession ToTagSession(this TagRecord record)
        {
            var session = new TagSession();
            session.SetHeadPosition(record.GetHeadPosition());
            session.SetOrigin(record.GetOrigin());
            session.SetDirection(record.GetDirection());
            session.SetWidth(record.GetWidth());
            session.SetHeight(record.GetHeight());

            GeometryCurve last = null, first = null;
            if (record.GetCurves().Count == 1)
                last = record.GetCurves().First();
            else if (record.GetCurves().Count > 1)
            {
                last = record.GetCurves().LastOrDefault();
                first = record.GetCurves().FirstOrDefault();
            }

            if (first != null)
            {
                session.SetFirstCurve(first);
                session.SetFirstLength(CurveMeasures.GetLength(first));
                session.SetFirstFarPoint(CurveMeasures.GetPoints(first)
                    .OrderByDescending(s => CurveMeasures.Distance(s, session.GetHeadPoint()))
                    .FirstOrDefault());
                session.SetFirstNearPoint(CurveMeasures.GetPoints(first)
                    .OrderBy(s => CurveMeasures.Distance(s, session.GetHeadPoint()))
                    .FirstOrDefault());
            }

            if (last != null)
            {
                session.SetLastCurve(last);
                session.SetLastLength(CurveMeasures.GetLength(last));
                var corner = session.GetElbow() ?? session.GetHeadPoint();
                session.SetLastFarPoint(CurveMeasures.GetPoints(last)
                    .OrderByDescending(s => CurveMeasures.Distance(s, corner))
                    .FirstOrDefault());
            }

            return session;
        }

        public static Dictionary<ElementKey, List<CenterBase>> BuildTagLookup(this FilterSet filterSet)
        {
            ItemContext context = filterSet.Scope;
            var dict = new Dictionary<ElementKey, List<CenterBase>>();

            var groupedSources = context.GetGroupedSources();
            foreach (var one in groupedSources)
            {
                foreach (var item in one.GetItems())
                {
                    dict[ActiveViewAccessor.GetElementKey(item)] = new List<CenterBase> { item };
                }
            }
            var connectedSources = context.GetConnectedSources();
            foreach (var one in connectedSources)
            {
                foreach (var item in one.GetItems())
                {
                    dict[ActiveViewAccessor.GetElementKey(item)] = new List<CenterBase> { item };
                }
            }
            var modelSources = context.GetModelSources();
            foreach (var one in modelSources)
            {
                foreach (var item in one.GetItems())
                {
                    dict[ActiveViewAccessor.GetElementKey(item)] = new List<CenterBase> { item };
                }
            }
            var groupedSets = context.GetElementGroups();
            foreach (var one in groupedSets)
            {
                foreach (var group in one.GetGroups())
                {
                    foreach (var item in group)
                    {
                        dict[ActiveViewAccessor.GetElementKey(item)] = new List<CenterBase>(group);
                    }
                }
            }
            var connectionSets = context.GetConnectionSets();
            foreach (var one in connectionSets)
            {
                foreach (var group in one.GetGroups())
                {
                    foreach (var item in group)
                    {
                        dict[ActiveViewAccessor.GetElementKey(item)] = new List<CenterBase>(group);
                    }
                }
            }
            var nestedSets = context.GetNestedSets();
            foreach (var one in nestedSets)
            {
                foreach (var group in one.GetGroups())
                {
                    foreach (var item in group)
                    {
                        dict[ActiveViewAccessor.GetElementKey(item)] = new List<CenterBase>(group);
                    }
                }
            }

            return dict;
        }
    }
}
