// The closure classes of BuildTagGroups, BuildCategoryFilter, GatherTagSources (ElementExtensions.Tags)
// and IntersectsSpace (.ViewTransforms).
using System.Linq;
using Autodesk.Revit.DB;
using ElementTagExport;
using Geometry;
using App.Geometry;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        /// <summary>The export settings an element is keyed under.</summary>
        private sealed class ElementRecordMapScope
        {
            public IExportSettings Context;

            /// <summary>The key of an element: its id and the link instance that holds it.</summary>
            internal ElementKey ToRecord(Element element)
            {
                ElementKey2 pair = element.ToIdPair(Context);
                return new ElementKey { HostId = pair.ElementIdValue, LinkId = pair.LinkId };
            }
        }

        /// <summary>The keys of one group's elements.</summary>
        private sealed class HandleGroup
        {
            public ElementKey[] Records;

            /// <summary>A record that refers to any of the group's elements.</summary>
            internal bool IntersectsRecords(ElementRecord record) => record.ReferencedElements.Overlaps(Records);
        }

        /// <summary>The category keys of the export settings' document.</summary>
        private sealed class CategoryFilterBuilder2
        {
            public IExportSettings Context;

            /// <summary>The id of a built-in category in the document (a section's category key).</summary>
            internal long GetCategoryKey(BuiltInCategory category) => RevitExtensions.ElementExtensions.GetIntegerId(Category.GetCategory(Context.Document, category).Id);
        }

        /// <summary>A space's box projected onto the view plane.</summary>
        private sealed class BoxFilterBuilder
        {
            public BoundingBox Reference;

            internal bool MatchesReference(BoundingBox row) => row.Intersects(Reference);
        }

        /// <summary>A space's box in host coordinates.</summary>
        private sealed class SpaceBoundsChecker
        {
            public BoundingBox Reference;

            internal bool IsOutsideReference(BoundingBox face) => !face.Intersects(Reference);
        }

        /// <summary>A point of a space's boundary at the level height.</summary>
        private sealed class PointProbe
        {
            public Vector3D Reference;

            internal bool MatchesReverseReference(BoundingBox face) => face.ContainsVertex(Reference);
        }

        /// <summary>The export settings GatherTagSources collects for.</summary>
        private sealed class ElementKeyHolder
        {
            public IExportSettings Context;
        }

        /// <summary>One document (host or link) GatherTagSources collects from.</summary>
        private sealed class LinkScope
        {
            public ElementKeyHolder Holder;
            public Document Document;

            /// <summary>A key of this document: its link id is the document's link instance id (-1 for the host).</summary>
            internal bool MatchesContextKey(ElementKey2 key) => key.LinkId == (Document.IsLinked && Holder.Context.LinksByName.TryGetValue(Document.PathName, out RevitLinkInstance link) ? RevitExtensions.ElementExtensions.GetIntegerId(link.Id) : -1L);
        }

        /// <summary>An element's box in host coordinates and the tolerance it is compared with.</summary>
        private sealed class TagBounds
        {
            public BoundingBox Point;
            public double Tolerance;

            /// <summary>A profile face the element's box does not reach within the tolerance.</summary>
            internal bool IsBeyondTolerance(BoundingBox face) => !face.Intersects(Point, Tolerance);
        }

        /// <summary>
        /// How an element lies in the view (CollectMatchingRules, GetMatchedRule): Kind1 when its
        /// location line runs in the view plane, Kind2 when it runs
        /// along the view direction, else Kind0.
        /// </summary>
        public static Diagram.Model.SharedKindA ClassifyPlacement(this Element element, IExportSettings settings, App.Settings.SettingsBase rule)
        {
            if (!(element.Location is LocationCurve location) || !(location.Curve is Line line)) return Diagram.Model.SharedKindA.Kind0;
            XYZ viewDirection = settings.Profile.ActiveView.ViewDirection;
            double along = System.Math.Abs(line.Direction.Normalize().DotProduct(viewDirection.Normalize()));
            if (along < 1e-6) return Diagram.Model.SharedKindA.Kind1;
            return 1 - along < 1e-6 ? Diagram.Model.SharedKindA.Kind2 : Diagram.Model.SharedKindA.Kind0;
        }
    }
}
