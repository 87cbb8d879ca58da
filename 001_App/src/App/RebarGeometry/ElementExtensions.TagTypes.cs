/*
 * Helpers for tag types and export settings in a Revit model. They pick a representative family
 * type name per category, test whether a type id is a room or space tag type, read a family's
 * enabled flag, resolve tag type element ids from readings or diagram nodes, and compute a view's
 * solid, outline and height range. To collect ids for export, CollectElementIds on ExportOptions
 * calls the SettingsBase overload for each enabled section, which calls GetTagTypeId on each
 * reading. The only state kept between calls is the elementFlags cache, which IsSymbolEnabled
 * fills per type id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using App.Settings;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using ElementNode = Diagram.Model.ElementNode;
using ElementTagExport;
using Geometry;
using Model.Groups;
using RevitExtensions;
using Routing;
using GeometryExtensions = Routing.GeometryExtensions;
using ExportOptions = App.Settings.ExportOptions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        private const BuiltInParameter FamilyFlagParameter = (BuiltInParameter)(-1012807);

        public static void RecordTypeName(this Dictionary<BuiltInCategory, string> typeNames, Document document, ElementId categoryId, List<Element> elements)
        {
            // With no elements there is nothing to record, so the category's existing entry, if
            // any, stays as it is.
            if (!elements.Any()) return;
            // Elements are grouped by type id and the largest group wins, so the type used most
            // among the elements is recorded; for example, types A, A, B give A. Ties go to the
            // group that appears first.
            var typeId = !elements.Any()
                ? document.GetDefaultFamilyTypeId(categoryId)
                : elements.GroupBy(element => element.GetTypeId())
                    .OrderByDescending(group => group.Count()).First().ToList().First()
                    .GetTypeId();

            // The category id's integer value is cast straight to BuiltInCategory, so the
            // dictionary key is only meaningful for built-in categories.
            var category = (BuiltInCategory)categoryId.GetIntegerId();
            var typeElement = document.GetElement(typeId);
            // Assigning by index overwrites an earlier name for the same category rather than
            // throwing.
            typeNames[category] = typeElement.GetFamilyAndTypeName();
        }



        public static bool IsRoomTagType(this Document document, ElementId elementId)
        {
            var element = document.GetElement(elementId);
            // A missing element returns false, as does any element that is not a RoomTagType.
            return element != null && element is RoomTagType;
        }

        public static bool IsSpaceTagType(this Document document, ElementId elementId)
        {
            var element = document.GetElement(elementId);
            return element != null && element is SpaceTagType;
        }

        public static bool IsSymbolEnabled(this FamilySymbol symbol)
        {
            // The flag is read from the symbol's family, not from the symbol, so every type of one
            // family gives the same answer; only an integer value of 1 counts as enabled.
            return symbol.Family
                      .get_Parameter(FamilyFlagParameter).AsInteger() == 1;
        }


        /// <summary>
        /// Returns the first segment whose Kind equals kind, or null when none does.
        /// </summary>
        public static Reading
            FindEntry(this RenderOptions options, SharedKindP kind) => options.Segments
            .FirstOrDefault(
                reading => reading.Kind == kind
            );














        public static bool IsSymbolEnabled(this Element element, SharedKindP kind = SharedKindP.Kind0)
        {
            // When GeometryExtensions.IsMatchingKind reports true for kind, the result is false
            // without reading or caching anything.
            if (GeometryExtensions.IsMatchingKind(kind)) return false;

            var typeId = element.GetTypeId();

            bool hasCached;
            // Results are cached by type id alone, so every element sharing a type reuses one
            // document lookup, whatever kind it was called with.
            if (elementFlags.TryGetValue(typeId, out hasCached)) return hasCached;

            // The element's type is expected to be a FamilySymbol; its family flag decides the
            // cached value.
            hasCached =
                (element.Document.GetElement(element.GetTypeId()) as FamilySymbol).IsSymbolEnabled();
            elementFlags[typeId] = hasCached;
            return hasCached;
        }
        public static bool HasEntries(this RenderOptions options)
        {
            var segments = options.Segments;
            // Looks for any segment whose value under the given key equals the given text; an
            // empty segment list gives false.
            return segments.Any(reading =>
                reading.GetValue("f5d6e568-3b8b-46c1-a70b-7ac8346f697c") == "MU Daylight Zone");
        }
        public static ElementId GetTagTypeId(this ElementNode node)
        {
            var block = node.Owner.Block;
            // The Kind0 reading is the default, kept for node types and enum values that no case
            // below handles.
            var reading = GeometryExtensions.FindByKind(block, SharedKindP.Kind0)?.Value;

            switch (node)
            {
                // Each Cell2 profile picks one reading kind from the block. Profiles Kind2 and
                // Kind4 share Kind3, and Kind3 and Kind5 share Kind2.
                case Cell2 cell:
                {
                    switch (cell.Profile)
                    {
                        case SharedKindO.Kind1:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind1).Value;
                            break;
                        case SharedKindO.Kind9:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind7).Value;
                            break;
                        case SharedKindO.Kind6:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind4).Value;
                            break;
                        case SharedKindO.Kind7:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind5).Value;
                            break;
                        case SharedKindO.Kind8:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind6).Value;
                            break;
                        case SharedKindO.Kind0:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind0).Value;
                            break;
                        case SharedKindO.Kind2:
                        case SharedKindO.Kind4:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind3).Value;
                            break;
                        case SharedKindO.Kind3:
                        case SharedKindO.Kind5:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind2).Value;
                            break;
                    }
                    break;
                }
                // Only three layer rules pick another reading. For example, rule Kind2 uses the
                // block's Kind8 reading, and any rule not listed keeps the Kind0 default.
                case Layer layer:
                {
                    switch (layer.Rule)
                    {
                        case SharedKindL.Kind1:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind1).Value;
                            break;
                        case SharedKindL.Kind2:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind8).Value;
                            break;
                        case SharedKindL.Kind4:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind2).Value;
                            break;
                    }
                    break;
                }
                // A placement of Kind1 maps back to the same Kind0 reading as the default.
                case Transform2 transform:
                {
                    switch (transform.Placement)
                    {
                        case SharedKindK.Kind0:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind1).Value;
                            break;
                        case SharedKindK.Kind3:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind2).Value;
                            break;
                        case SharedKindK.Kind1:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind0).Value;
                            break;
                        case SharedKindK.Kind2:
                            reading =
                                GeometryExtensions.FindByKind(block, SharedKindP.Kind3).Value;
                            break;
                    }
                    break;
                }
            }

            // Returns null when the block has no Kind0 reading and no case replaced it.
            if (reading == null) return null;
            return ElementConverters.ToElementId(GetRecordId(reading));
        }
        public static void ComputeViewBounds(this ViewExportContext context)
        {
            var view = context.ActiveView;
            // The view solid is stored first because non-plan views take their bounding box from
            // it.
            context.Geometry = view.GetViewSolid(true);
            var boundingBox =
                view is ViewPlan planView
                    ? planView.ComputeBoundingBox()
                    : context.Geometry.GetBoundingBox();
            context.Outline = ElementConverters.ToBoundsData(boundingBox);
            // Both corners go through the box's own transform before their Z is taken. MaximumX
            // and MinimumX therefore hold the top and bottom elevations in model coordinates, not
            // X values.
            var maximum =
                GeometryExtensions2.TransformPoint(
                    ElementConverters.XyzToPointData(boundingBox.Max),
                    ElementConverters.ToMatrixData(boundingBox.Transform)
                ).Z;
            var minimum =
                GeometryExtensions2.TransformPoint(
                    ElementConverters.XyzToPointData(boundingBox.Min),
                    ElementConverters.ToMatrixData(boundingBox.Transform)
                ).Z;
            context.MaximumX = maximum;
            context.MinimumX = minimum;

            // Only plan views get a Height. For example, a cut-plane level at elevation 10 with
            // offset 4 gives 14, which is then passed through ConvertToInternal as a length.
            if (view is ViewPlan viewPlan)
            {
                var viewRange = viewPlan.GetViewRange();
                var level =
                    (Level)view.Document.GetElement(
                        viewRange.GetLevelId(PlanViewPlane.CutPlane)
                    );
                var cutHeight = level.ProjectElevation +
                                viewRange.GetOffset(PlanViewPlane.CutPlane);
                context.Height =
                    ElementConverters
                        .ConvertToInternal(
                            cutHeight,
                            SpecTypeId.Length
                        );
            }
        }

        public static ElementId[] CollectElementIds(this ExportOptions options)
        {
            // A HashSet removes ids repeated across sections; the order of the returned array is
            // not defined.
            var elementIds = new HashSet<ElementId>();

            foreach (var section in options.Sections)
            {
                var detail = section.Detail;
                // Sections whose Detail is disabled contribute nothing.
                if (!detail.IsEnabled) continue;
                var sectionSettings = section;
                foreach (var elementId in sectionSettings.CollectElementIds())
                {
                    elementIds.Add(elementId);
                }
            }

            return elementIds.ToArray();
        }

        // A reading's tag type id attribute is its RecordEntry (IsFaceTypeHandle, as GetRecordId reads
        // it); the attribute's enabled flag is the reading's (set with the entry from the tag type).
        public static bool AllEntriesMatch(this GeometrySettings settings)
        {
            // True when, in every segment, each face type handle has a double Size whose magnitude
            // exceeds 1e-6. Disabled readings match no attributes and so pass, and an empty
            // segment list also gives true.
            return settings.Payload.Render.Segments.All(
                reading => reading.Collection.Where(
                    attribute => DelegateCache.Instance.IsFaceTypeHandle(attribute) && reading.IsEnabled
                ).All(attribute => ((RecordEntry)attribute).Size is double &&
                                   Math.Abs((double)((RecordEntry)attribute).Size) > 1e-6));
        }
        public static List<ElementId> CollectElementIds(this SettingsBase settings)
        {
            var elementIds = new List<ElementId>();
            var detail = settings.Detail;
            // A disabled settings object yields an empty list, never null.
            if (!detail.IsEnabled) return elementIds;
            var source = GetSourceKey(settings);
            var segments = source.Render.Segments;

            foreach (var reading in segments)
            {
                // Readings that yield no tag type id are skipped. Duplicates are kept here, and
                // the ExportOptions overload removes them.
                var tagTypeId = reading.GetTagTypeId();

                if (tagTypeId != null)
                    elementIds.Add(tagTypeId);
            }

            return elementIds;
        }
        public static ElementId GetTagTypeId(this Reading reading)
        {
            // The enabled check sits inside the predicate, so a disabled reading finds no handle
            // and returns null even when it has one.
            var handle = reading.Collection
                .FirstOrDefault(
                    attribute => DelegateCache.Instance.IsFaceTypeHandle(attribute) &&
                                 reading.IsEnabled
                );
            if (handle != null)
                return ElementConverters.ToElementId(((RecordEntry)handle).Size);
            return null;
        }
    }
}
