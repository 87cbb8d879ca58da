/*
 * Extension methods that edit an entity registry of nodes and relation links, and set positions,
 * ends, groups and curves on graph nodes. Prepare and ResolveLinkGeometry cast the placement to
 * dynamic, so the overload of PrepareFor or ResolveBoxes is picked from its run-time type, and the
 * IPlacement overload catches the rest. Some methods return edited copies made with Cloner, while
 * RemoveEntity, RemoveIsolated, Reverse, Remap, MakeNamesUnique and WithPosition for IAnchored
 * change the object they are given. Most public methods log through Logger and return null on a
 * null argument instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Annotations4;
using App.Contracts3;
using App.Geometry;
using ChartLayout;
using ChartSvgExport;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Model.Nodes;
using Model.Tracks;
using Nodes;
using Profiles3;
using Records3;
using Records4;
using Resources;

namespace GraphBuilding
{
    public static partial class BondOps
    {
        public static void SmoothTarget(
            this ITargeted targeted,
            double tolerance = 0.000001,
            double smoothTolerance = 0.000001)
        {
            if (targeted == null)
            {
                Logger.Error(StringTable.TargetIsNull());
                return;
            }
            // Discretizes the current target with the given tolerance, smooths the resulting
            // geometry, and replaces Target with it. The original curve object is not kept.
            targeted.Target = GeometryExtensions2.Smooth(
                GeometryExtensions2.DiscretizeDynamic(targeted.Target, tolerance, 100), tolerance, smoothTolerance);
        }

        public static EntityRegistry Prepare(
            this EntityRegistry registry,
            IPlacement placement)
        {
            // The dynamic cast defers overload choice to run time. A BaseRecord, BaseEntry or
            // TypedValueHolder placement reaches its own PrepareFor, and any other placement falls
            // to the IPlacement overload, which logs and returns an empty registry.
            return PrepareFor(registry, (dynamic)placement);
        }

        private static EntityRegistry PrepareFor(
            this EntityRegistry registry,
            BaseRecord record)
        {
            // These members are assigned to the new registry without cloning. The result and the
            // input therefore share the same Attributes2, Collection, Description and Labels
            // values.
            var result = new EntityRegistry
            {
                UniqueId = registry.UniqueId,
                Attributes2 = registry.Attributes2,
                Collection = registry.Collection,
                Description = registry.Description,
                Labels = registry.Labels
            };
            // Only entities that implement IComponent are kept. For example, with components A and
            // B and a non-component C, the result holds A and B only.
            result.Entities = registry.Entities
                .Where(pair => pair.Value is IComponent)
                .ToDictionary(pair => pair.Key, pair => pair.Value);
            // A relation survives only when both of its ends survived. In the example, A–B is
            // kept, while A–C and C–B are dropped, so no link points at a missing entity.
            var ids = new HashSet<Guid>(result.Entities.Keys);
            result.Relations = registry.Relations
                .Where(link => ids.Contains(link.ReferenceId) && ids.Contains(link.ParentId))
                .ToList();
            return result;
        }

        private static EntityRegistry PrepareFor(
            this EntityRegistry registry,
            BaseEntry entry)
        {
            // A BaseEntry placement gets a full deep copy, so later edits never reach the caller's
            // registry.
            return Cloner.DeepClone<EntityRegistry>(registry);
        }

        private static EntityRegistry PrepareFor(
            this EntityRegistry registry,
            TypedValueHolder holder)
        {
            // The work is done on a deep copy. Both BuildProfile's removal of excluded nodes and
            // the added label group stay off the caller's registry.
            var copy = Cloner.DeepClone<EntityRegistry>(registry);
            ProfileEntry profile = BuildProfile(copy, holder.Payload);
            ColorMapExtensions.RenderLayer(holder.Payload, profile);
            // The profile is converted to a LabelGroup and appended to the copy's Collection. It
            // is only converted after RenderLayer has run on it.
            copy.Collection.Add(Cloner.ConvertTo<LabelGroup>(profile, null));
            return copy;
        }

        private static EntityRegistry PrepareFor(
            this EntityRegistry registry,
            IPlacement placement)
        {
            Logger.Error(StringTable.UnsupportedPlacement());
            return new EntityRegistry();
        }

        private static ProfileEntry BuildProfile(
            EntityRegistry registry,
            ChartElementLayer layer)
        {
            // Filtering applies only when the layer is ChartOptions. Any node whose value of
            // PrimarySeries.PropertyName is among ExcludedValues is removed from the registry,
            // together with every link touching it, before the profile is built.
            if (layer is ChartOptions)
            {
                var options = layer as ChartOptions;
                string property = options.PrimarySeries.PropertyName;
                foreach (IEntity entity in GraphExtensions.GetAllNodes(registry))
                {
                    if (options.PrimarySeries.ExcludedValues.Cast<object>().Contains(Cloner.GetPropertyValue(entity, property)))
                    {
                        RemoveEntity(registry, entity);
                    }
                }
            }
            // The profile holds exactly two records, in this order: the list of remaining nodes,
            // then the list of remaining relations.
            var nodes = new EntityList<IEntity>();
            nodes.Entries = GraphExtensions.GetAllNodes(registry);
            nodes.Description = StringTable.NodesDescription();
            var links = new EntityList<IEntity>();
            links.Entries = registry.Relations.Cast<IEntity>().ToList();
            links.Description = StringTable.LinksDescription();
            var profile = new ProfileEntry();
            profile.Records = new List<IEntity>();
            profile.Records.Add((IEntity)nodes);
            profile.Records.Add((IEntity)links);
            return profile;
        }

        /// <summary>
        /// Gives links without geometry a line between the points of their two ends.
        /// </summary>
        public static EntityRegistry ResolveLinkGeometry(
            this EntityRegistry registry,
            IPlacement placement)
        {
            // As with Prepare, the overload is chosen from the placement's run-time type. The
            // registry is returned even when the chosen overload only logs an error.
            ResolveBoxes(registry, (dynamic)placement);
            return registry;
        }

        private static EntityRegistry ResolveBoxes(
            this EntityRegistry registry,
            BaseEntry entry)
        {
            // Links that already have a Box are left untouched. Both ends are looked up by id in
            // Entities, so a link whose ParentId or ReferenceId is missing there makes the indexer
            // throw.
            foreach (ILinkedItem link in registry.Relations)
            {
                if (link.Box == null)
                {
                    var parent = registry.Entities[link.ParentId] as IComponent;
                    var reference = registry.Entities[link.ReferenceId] as IComponent;
                    // The segment runs from the parent's point to the reference's point. Its
                    // direction follows the link's direction.
                    link.Box = new LineSegment
                    {
                        First = ShapeExtensions.AsPoint(parent),
                        Second = ShapeExtensions.AsPoint(reference)
                    };
                }
            }
            return registry;
        }

        private static void ResolveBoxes(
            this EntityRegistry registry,
            TypedValueHolder holder)
        {
            foreach (ILinkedItem link in registry.Relations)
            {
                if (link.Box == null)
                {
                    NamedItem parent = Cloner.ConvertTo<NamedItem>(registry.Entities[link.ParentId], null);
                    NamedItem reference = Cloner.ConvertTo<NamedItem>(registry.Entities[link.ReferenceId], null);
                }
            }
        }

        /// <summary>
        /// This is the fallback for placements that match no other overload. It logs and leaves
        /// every link as it was.
        /// </summary>
        private static void ResolveBoxes(
            this EntityRegistry registry,
            IPlacement placement)
        {
            Logger.Error(StringTable.UnsupportedResolve());
        }

        public static EntityRegistry RemoveEntity(
            this EntityRegistry registry, IEntity entity)
        {
            if (registry == null)
            {
                Logger.Error(StringTable.RegistryIsNull());return null;
            }
            if (entity==null)
            {
                Logger.Error(StringTable.EntityIsNull());return null;
            }
            // The removal itself is delegated to the Guid overload, so both overloads share the
            // same link cleanup.
            RemoveEntity(registry, entity.Id);return registry;
        }

        public static EntityRegistry RemoveEntity(
            this EntityRegistry registry,
            Guid id)
        {
            if (registry == null)
            {
                Logger.Error(StringTable.RegistryIsNull());return null;
            }
            if (registry.Entities.ContainsKey(id))
            {
                // Every relation that has the entity at either end is collected first. Without
                // this step, links would be left pointing at an id that is no longer in Entities.
                List<ILinkedItem> links = registry.Relations.FindAll(
                    link => link.ParentId.Equals(id) || link.ReferenceId.Equals(id)).ToList();
                registry.Relations = registry.Relations.Except(links).ToList();
                registry.Entities.Remove(id);
            }
            else
            {
                // An id that is not present only produces a warning. The registry comes back
                // unchanged.
                Logger.Warn(StringTable.EntityNotFound());
            }
            return registry;
        }

        public static EntityRegistry RemoveIsolated(this EntityRegistry registry)
        {
            if (registry == null)
            {
                Logger.Error(StringTable.RemoveIsolatedRegistryIsNull());return null;
            }
            // GraphExtensions decides which nodes count as isolated. Only their entries in
            // Entities are removed, and Relations is not touched here.
            var isolated = GraphExtensions.GetIsolatedNodeIds(registry);
            foreach (var id in isolated)
            {
                registry.Entities.Remove(id);
            }
            return registry;
        }

        public static ILinkedItem Reversed(this ILinkedItem link)
        {
            // The dynamic cast makes the Reverse overload depend on the link's run-time type.
            // Entity2 links get their ends and geometry flipped, and any other link reaches
            // Reverse(ILinkedItem) and comes back unchanged.
            return Reverse((dynamic)link);
        }

        public static Entity2 Reverse(this Entity2 entity)
        {
            if (entity == null)
            {
                Logger.Error(StringTable.LinkIsNull());return null;
            }
            // SwapEnds runs before the geometry is reversed. The link's ids and its segment then
            // both point from the old reference to the old parent.
            SwapEnds<Entity2>(entity);
            entity.Geometry = GeometryExtensions2.ReverseAsSegment(entity.Geometry);
            return entity;
        }

        public static EntityRegistry Reverse(this EntityRegistry registry)
        {
            if (registry == null)
            {
                Logger.Error(StringTable.ReverseRegistryIsNull());return null;
            }
            var links = new List<ILinkedItem>();
            foreach (var link in registry.Relations)
            {
                // Reversed chooses the Reverse overload from the link's run-time type, so Entity2
                // links are reversed.
                links.Add(Reversed(link));
            }
            registry.Relations = links;
            return registry;
        }

        /// <summary>
        /// This is the fallback for link types without a dedicated overload. It returns the same
        /// instance with nothing changed.
        /// </summary>
        public static ILinkedItem Reverse(this ILinkedItem link)
        {
            return link;
        }

        #region Export
        private static TLink SwapEnds<TLink>(this TLink link)
            where TLink : ILinkedItem
        {
            // Both ids are read before either is written. Assigning ParentId first would otherwise
            // lose its old value.
            Guid parent = link.ParentId;
            Guid reference = link.ReferenceId;
            link.ParentId = reference;
            link.ReferenceId = parent;
            // Source2 is passed to the Reverse overload that matches its compile-time type.
            Reverse(link.Source2);
            return link;
        }

        public static EntityRegistry Remap(
            this EntityRegistry registry,
            Dictionary<Guid, IEntity> map)
        {
            var entities = new Dictionary<Guid, IEntity>();
            foreach (var pair in registry.Entities)
            {
                // Every entity key must be present in map, otherwise the indexer throws. When
                // several old ids map to entities with the same Id, only the first is kept, so two
                // merged nodes become one entry.
                IEntity entity = map[pair.Key];
                if (!entities.ContainsKey(entity.Id))
                {
                    entities.Add(entity.Id, entity);
                }
            }
            registry.Entities = entities;
            var links = new List<ILinkedItem>();
            foreach (var link in registry.Relations)
            {
                // Each link is remapped in place and then deduplicated by its (ParentId,
                // ReferenceId) pair. For example, links A→B and A'→B, where A and A' both map to
                // X, leave a single X→B link, the first one met.
                var mapped = Remap(link, map);
                if (!links.Any(
                    other => other.ParentId.Equals(mapped.ParentId) &&
                    other.ReferenceId.Equals(mapped.ReferenceId)))
                {
                    links.Add(mapped);
                }
            }
            registry.Relations = links;
            return registry;
        }

        private static ILinkedItem Remap(
            this ILinkedItem link,
            Dictionary<Guid, IEntity> map)
        {
            // Unlike entities, a link end missing from map is logged rather than throwing. That
            // end then keeps its old id.
            if (map.ContainsKey(link.ParentId))
            {
                link.ParentId = map[link.ParentId].Id;
            }
            else
            {
                Logger.Error(
                    StringTable.ParentNotMapped()+
                    link.GetType().ToString() + StringTable.NotMappedSuffix());
            }
            if (map.ContainsKey(link.ReferenceId))
            {
                link.ReferenceId = map[link.ReferenceId].Id;
            }
            else
            {
                Logger.Error(
                    StringTable.ReferenceNotMapped()+
                    link.GetType().ToString() + StringTable.NotMappedSuffix());
            }
            return link;
        }
        #endregion
        public static EntityRegistry MakeNamesUnique(this EntityRegistry registry)
        {
            if (registry == null)
            {
                Logger.Error(StringTable.UniqueNamesRegistryIsNull());return null;
            }
            var entities = registry.Entities.Values.ToList();
            // Each distinct name is checked once. Entities with a name nobody else uses are left
            // as they are.
            var names = entities.Select(entity => entity.Name).Distinct().ToList();
            foreach (var name in names)
            {
                var sameName = entities.FindAll(entity => entity.Name == name);
                if (sameName.Count > 1)
                {
                    for (int index = 0; index < sameName.Count; index++)
                    {
                        // Every member of a duplicate group gets a suffix, the first one included.
                        // Three entities named "Pump" get StringTable.Text004() appended, followed
                        // by 0, 1 and 2 in list order.
                        sameName[index].Name += StringTable.Text004() + index;
                    }
                }
            }
            return registry;
        }

        #region DRevit Element Tools
        public static IRange<TNode> WithEnds<TNode>(
            this IRange<TNode> range, 
            List<IComponent> items)
            where TNode : ICursored
        {
            // Exactly two items are required. The first becomes Start and the second becomes End.
            if(items.Count!=2)
            {
                Logger.Error(StringTable.EndCountInvalid());return null;
            }
            var copy = Cloner.DeepClone<IRange<TNode>>(range);
            TNode node;
            // A bare Vector3D is wrapped in a new TNode created through its parameterless
            // constructor, with Cursor set to that point. Any other item is cast straight to
            // TNode, and that cast throws if the item is not one.
            if (items[0] is Vector3D)
            {
                copy.Start = Activator.CreateInstance<TNode>();
                node = copy.Start;
                node.Cursor = items[0] as Vector3D;
            }
            else
            {
                copy.Start = (TNode)(object)items[0];
            }
            if (items[1] is Vector3D)
            {
                copy.End = Activator.CreateInstance<TNode>();
                node = copy.End;
                node.Cursor = items[1] as Vector3D;
            }
            else
            {
                copy.End = (TNode)(object)items[1];
            }
            return copy;
        }

        public static ICursored WithPosition(
            this ICursored cursored, 
            Vector3D position)
        {
            if(cursored==null)
            {
                Logger.Error(StringTable.CursorNodeIsNull());return null;
            }
            // The node is shallow-cloned and its position deep-cloned. Setting the new Cursor
            // therefore changes neither the original node nor the caller's vector.
            ICursored copy = Cloner.ShallowClone<ICursored>(cursored);
            copy.Cursor = Cloner.DeepClone<Vector3D>(position);
            return copy;
        }

        public static IRange<TNode> WithPosition<TNode>(
            this IRange<TNode> range, 
            Curve2 curve)
            where TNode : ICursored
        {
            // The curve has to pass IsClosedDynamic at a tolerance of 0.000001, otherwise nothing
            // is built and null is returned.
            if(!GeometryExtensions3.IsClosedDynamic(curve, 0.000001))
            {
                Logger.Error(StringTable.CurveNotClosed());return null;
            }
            IRange<TNode> copy = Cloner.ShallowClone<IRange<TNode>>(range);
            // Start and End are each replaced by a shallow clone carrying a copied position.
            // GetValue of the curve goes to Start and EndPoint goes to End, so the range passed in
            // keeps its own nodes.
            copy.Start = (TNode)WithPosition((ICursored)copy.Start, GeometryExtensions3.GetValue(curve));
            copy.End = (TNode)WithPosition((ICursored)copy.End, GeometryExtensions3.EndPoint(curve));
            return copy;
        }

        public static IOriginated WithPosition(
            this IOriginated originated,
            Curve2 curve)
        {
            if(originated==null)
            {
                Logger.Error(StringTable.OriginNodeIsNull());return null;
            }
            IOriginated copy = Cloner.ShallowClone<IOriginated>(originated);
            copy.Origin11 = Cloner.DeepClone<Curve2>(curve);
            return copy;
        }

        public static IAnchored WithPosition(
            this IAnchored anchored,
            Element2 anchor)
        {
            if(anchored==null)
            {
                Logger.Error(StringTable.AnchorNodeIsNull());return null;
            }
            // Unlike the other WithPosition overloads, this one changes the given node in place
            // and returns the same instance.
            anchored.Anchor = anchor;
            return anchored;
        }

        public static IBandedNode<TNode, TGroup> WithGroups<TNode, TGroup>(
            this IBandedNode<TNode, TGroup> node, 
            List<IPersistable> items)
            where TNode : IOriginated
            where TGroup : IEntryNode<TNode>
        {
            IBandedNode<TNode, TGroup> copy = Cloner.ShallowClone<IBandedNode<TNode, TGroup>>(node);
            // Every item is cast to TGroup, so a single item of another type throws. The new list
            // replaces Groups only on the shallow copy.
            copy.Groups = new List<TGroup>(items.Cast<TGroup>().ToList());
            return copy;
        }

        public static IEntryNode<TNode> WithCurves<TNode>(
            this IEntryNode<TNode> node, 
            IEnumerable<Contact> items)
            where TNode : IOriginated
        {
            IEntryNode<TNode> copy = Cloner.ShallowClone<IEntryNode<TNode>>(node);
            // Entries on the copy receives a new list built by ToNodes. The original node's
            // Entries reference stays as it was.
            copy.Entries = ToNodes<TNode>(items);
            return copy;
        }

        public static IBandedNode<TNode, TGroup> WithCurves<TNode, TGroup>(
            this IBandedNode<TNode, TGroup> node,
            IEnumerable<Contact> items)
            where TNode : IOriginated
            where TGroup : IEntryNode<TNode>
        {
            IBandedNode<TNode, TGroup> copy = Cloner.ShallowClone<IBandedNode<TNode, TGroup>>(node);
            copy.Bands = ToNodes<TNode>(items);
            return copy;
        }

        public static ITargeted WithCurves(
            this ITargeted targeted, 
            IEnumerable<Contact> items)
        {
            if(targeted==null)
            {
                Logger.Error(StringTable.TargetNodeIsNull());
                return null;
            }
            ITargeted copy = Cloner.ShallowClone<ITargeted>(targeted);
            IEnumerable<Curve2> curves = items.Cast<Curve2>();
            // A single item is used as it is. Two or more are first joined by MergeCloseChains at
            // a tolerance of 0.000001, so pieces whose ends meet can become one chain.
            if (items.Count() != 1)
            {
                curves = GeometryExtensions.MergeCloseChains(
                    items.Cast<Curve2>().ToList(), 0.000001);
            }
            // If the merge yields one chain it becomes the target, with a warning when it is not a
            // closed loop.
            if (curves.Count() == 1)
            {
                if (!GeometryExtensions3.IsClosedLoop(curves.First(), 0.000001))
                    Logger.Warn(
                        StringTable.TargetCurveOpen());
                copy.Target = curves.First();
            }
            else
            {
                Logger.Warn(
                    StringTable.TargetCurveSplit()
                    );
                // If the pieces did not reduce to one chain, the target becomes a CompositeCurve.
                // It is built from the original items, not from the merged chains.
                copy.Target = new CompositeCurve() { 
                    Curves = items.Cast<Curve2>().ToList() };
            }
            return copy;
        }

        private static List<TNode> ToNodes<TNode>(
            IEnumerable<Contact> items)
            where TNode : IOriginated
        {
            List<TNode> nodes = new List<TNode>();
            foreach (var item in items)
            {
                TNode node;
                // A Curve2 is wrapped in a new TNode whose Origin11 is set to it, and other items
                // must already be TNode. For example, [curve, node] gives [new TNode with Origin11
                // = curve, node].
                if (item is Curve2)
                {
                    node = Activator.CreateInstance<TNode>();
                    node.Origin11 = (item as Curve2);
                }
                else
                {
                    node = (TNode)(object)item;
                }
                nodes.Add(node);
            }
            return nodes;
        }
        #endregion
    }
}
