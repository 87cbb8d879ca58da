using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ScheduleModel;
using FilterElement = LayoutModel.FilterElement;

namespace KeyHelpers
{
    /// <summary>
    /// The queries of the document-wide review run (TagExtensions3.TagDocumentElements and its
    /// steps).
    /// </summary>
    public static partial class ActiveViewAccessor
    {
        /// <summary>The direction of an element: along its location curve, else the view's right direction.</summary>
        public static DirectionInfo GetDirection(Element element, ClashSettings settings)
        {
            if (element.Location is LocationCurve locationCurve && locationCurve.Curve.Length > 0)
                return VectorConverter.ToDirection((locationCurve.Curve.GetEndPoint(1) - locationCurve.Curve.GetEndPoint(0)).Normalize());
            return VectorConverter.ToDirection(settings.GetContext().GetView()?.RightDirection ?? XYZ.BasisX);
        }

        /// <summary>Half the extent of the element's box in the view across its direction (the normal crossed with it): how far its side lies from its axis.</summary>
        public static double MeasureOffset(Element element, ClashSettings settings, DirectionInfo normal, DirectionInfo direction)
        {
            View view = settings.GetContext().GetView();
            BoundingBoxXYZ box = element.get_BoundingBox(view);
            if (box == null || normal == null || direction == null) return 0d;
            XYZ across = VectorConverter.ToXyz(normal).CrossProduct(VectorConverter.ToXyz(direction));
            if (across.IsZeroLength()) return 0d;
            return ClashHelpers.GetExtent(box, across.Normalize()) / 2;
        }

        /// <summary>Whether the tag's leader end is free (the tag's leader can be moved along its segment).</summary>
        public static bool IsFreeEnd(Element tag, CategoryKey side) => tag is IndependentTag independentTag && independentTag.HasLeader && independentTag.LeaderEndCondition == LeaderEndCondition.Free;

        /// <summary>The role of a category's elements: leader (wide) categories are secondary, the other taggable categories primary.</summary>
        public static ElementRole GetRole(BuiltInCategory category)
        {
            if (CategoryMap.WideCategories.Contains(category)) return ElementRole.Secondary;
            return CategoryMap.TaggableCategories.Contains(category) ? ElementRole.Primary : ElementRole.Other;
        }

        /// <summary>How the element stands to the setting row: whether the row is on and is of the element's category.</summary>
        public static MatchResult EvaluateMatch(Element element, ClashSettings settings, FilterElement filter)
            => new MatchResult(filter.IsEnabled(), element.Category != null && element.Category.Id.Value == filter.GetCategoryId());

        /// <summary>Whether the setting row takes the element: it is on and of the element's category.</summary>
        public static bool IsMatch(Element element, FilterElement filter, MatchResult result, MatchMode mode, ClashSettings settings)
            => result.IsEnabled() && result.IsCategory();

        /// <summary>The element as a run element along its path (its location curve, else its point alone).</summary>
        public static ConnectedElement CreateConnected(Element element, ClashSettings settings, ScaleSource scaleSource)
        {
            XYZ point = GetPoint(element, settings.GetContext().GetView());
            GeometrySketch path = new GeometrySketch();
            if (element.Location is LocationCurve locationCurve)
                path.SetPoints(locationCurve.Curve.Tessellate().Select(VectorConverter.ToCandidate).ToList());
            else if (point != null)
                path.SetPoints(new List<Candidate> { VectorConverter.ToCandidate(point) });
            return new ConnectedElement(element, point, path);
        }

        /// <summary>The key of the room a room tag tags.</summary>
        public static List<ElementKey> GetHostKeys(RoomTag tag) => new List<ElementKey> { new ElementKey(tag.TaggedLocalRoomId.Value) };

        /// <summary>The key of the space a space tag tags.</summary>
        public static List<ElementKey> GetHostKeys(SpaceTag tag) => new List<ElementKey> { new ElementKey(tag.Space?.Id.Value ?? -1L) };
    }

    /// <summary>How a setting row stands to an element.</summary>
    public class MatchResult
    {
        private readonly bool enabled;
        private readonly bool category;

        public MatchResult(bool enabled, bool category)
        {
            this.enabled = enabled;
            this.category = category;
        }

        public bool IsEnabled() => enabled;

        public bool IsCategory() => category;
    }

    /// <summary>How a row's match is judged (the callers name only Default).</summary>
    public enum MatchMode
    {
        Default = 0
    }
}
