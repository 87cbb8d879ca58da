using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Model.Nodes;
using Records4;

namespace GraphBuilding
{
    public static partial class GraphExtensions
    {
        /// <summary>
        /// For each item, whether it lies on the wall's target curve within offset: a cursor point
        /// on the curve, or a target curve that touches it. Items with neither count as off the
        /// wall. The flags are passed on by the callers and do not change the test.
        /// </summary>
        public static List<bool> CheckPointsOnNode(ITargeted wall, double offset, List<IDescribable> items, bool flagA = false, bool flagB = false)
        {
            if (wall?.Target == null || items == null) return new List<bool>();
            return items.Select(item =>
            {
                if (item is ICursored cursored && cursored.Cursor != null) return cursored.Cursor.LiesOnDynamic(wall.Target, offset);
                if (item is ITargeted targeted && targeted.Target != null) return targeted.Target.Touches(wall.Target, offset);
                return false;
            }).ToList();
        }
    
        /// <summary>
        /// Maps the id of every node to the node it merges into: the first earlier node of the
        /// same type whose point lies within the query's Weight. Nodes that are no points, or that
        /// carry one of the ExcludedTags, keep themselves.
        /// </summary>
        public static Dictionary<System.Guid, App.Contracts3.IEntity> FindDuplicateNodes(List<App.Contracts3.IEntity> nodes, App.Contracts3.DefaultQuery query)
        {
            var excluded = query?.ExcludedTags ?? new List<string>();
            var tolerance = query?.Weight ?? 1e-06;
            var merged = new Dictionary<System.Guid, App.Contracts3.IEntity>();
            var kept = new List<App.Contracts3.IEntity>();
            foreach (var node in nodes)
            {
                App.Contracts3.IEntity target = node;
                if (node is IComponent point && !(node.Tags != null && node.Tags.Any(excluded.Contains)))
                {
                    var found = kept.FirstOrDefault(other => other.GetType() == node.GetType() &&
                        GeometryExtensions3.Distance(Geometry.Sections.ShapeExtensions.AsPoint((IComponent)other), Geometry.Sections.ShapeExtensions.AsPoint(point)) <= tolerance);
                    if (found != null) target = found;
                    else kept.Add(node);
                }
                merged[node.Id] = target;
            }
            return merged;
        }

        /// <summary>
        /// The item whose point lies nearest to the given point, or the default when there is none.
        /// </summary>
        public static T NearestTo<T>(List<T> items, Geometry.Vector3D point) where T : IComponent =>
            items.OrderBy(item => GeometryExtensions3.Distance(Geometry.Sections.ShapeExtensions.AsPoint(item), point)).FirstOrDefault();

        public static List<App.Contracts3.IEntity> GetAllNodes(Model.Tracks.EntityRegistry registry) => registry.Entities.Values.ToList();

        /// <summary>
        /// Ids of the entities that no relation starts or ends at.
        /// </summary>
        public static List<System.Guid> GetIsolatedNodeIds(Model.Tracks.EntityRegistry registry) =>
            registry.Entities.Keys.Where(id => !registry.Relations.Any(link => link.ParentId == id || link.ReferenceId == id)).ToList();
}
}
