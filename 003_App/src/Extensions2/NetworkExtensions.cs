/*
 * Extension methods that edit or derive networks, where NodeMap holds nodes keyed by Guid and
 * Items holds connections that name their ends by StartId and EndId, and that fill in sampling
 * objects from geometry. ApplyOperation and ApplyInPlaceOperation cast the link argument to
 * dynamic so the runtime picks an overload per link type: the first builds a new collection and
 * the second edits e. The removal, flip, remap and rename methods edit the collection they are
 * given and return it. Most Assign methods return a shallow clone with one member replaced. Bad
 * input is logged through Diagnostics.Logger and usually yields null rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Extensions2 {
    public static class NetworkExtensions {

        /// <summary>
        /// Replaces the holder's Boundary in place. The boundary is tessellated with f and the
        /// constant 100, and the result is offset with f and g; the defaults pass 1e-06 for both. A
        /// null holder is logged and nothing changes.
        /// </summary>
        public static void RoundStoredValue(this Contouring.Sampling.IPinHolder e, double f = 1e-06, double g = 1e-06) {
            if (e == null) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.PinHolderNullMessage());
                return;
            }

            e.Boundary = Geometry.CurveExtensions2.OffsetPolyline(Geometry.CurveExtensions2.TessellateDynamic(e.Boundary, f, 100), f, g);
        }

        /// <summary>
        /// The dynamic cast means the runtime type of f picks the overload: PlainLink, DefaultLink
        /// and ReferenceLink each reach their own, and any other IDatum falls to the logging
        /// overload.
        /// </summary>
        public static Nodes.NodeCollection ApplyOperation(this Nodes.NodeCollection e, Links.IDatum f)
            => ApplyOperationCore(e, (dynamic) f);

        /// <summary>
        /// Keeps only nodes whose value is a Curve2, then only links whose two end ids both
        /// survive, so no kept link points at a dropped node. Id, Properties, Components, Name and
        /// Tags are shared with e by reference; only NodeMap and Items are new. Example: nodes A
        /// and B (Curve2) and C (other), with links A-B and B-C, give nodes A and B and the single
        /// link A-B.
        /// </summary>
        private static Nodes.NodeCollection ApplyOperationCore(this Nodes.NodeCollection e, Links.PlainLink f) {
            Nodes.NodeCollection h = new Nodes.NodeCollection() {
                Id = e.Id,
                Properties = e.Properties,
                Components = e.Components,
                Name = e.Name,
                Tags = e.Tags,
                NodeMap = e.NodeMap.Where(x => x.Value is Geometry.Primitives.Curve2).ToDictionary(x => x.Key, x => x.Value)
            };
            // A hash set keeps each end lookup constant time instead of scanning the keys once per
            // link.
            HashSet<Guid> g = new HashSet<Guid>(h.NodeMap.Keys);
            h.Items = e.Items.Where(x => g.Contains(x.EndId) && g.Contains(x.StartId)).ToList();
            return h;
        }

        private static Nodes.NodeCollection ApplyOperationCore(this Nodes.NodeCollection e, Links.DefaultLink f)
            => Diagnostics2.Cloner.DeepClone<Nodes.NodeCollection>(e);

        /// <summary>
        /// Works on a clone: BuildDataset may remove nodes from it, the reference renders into the
        /// dataset, and that dataset, converted to a GroupItem, is appended to the clone's
        /// Components.
        /// </summary>
        private static Nodes.NodeCollection ApplyOperationCore(this Nodes.NodeCollection e, Links.ReferenceLink f) {
            Nodes.NodeCollection h = Diagnostics2.Cloner.DeepClone<Nodes.NodeCollection>(e);
            Links2.Dataset g = BuildDataset(h, f.Reference);
            Charting.ColorMapExtensions.RenderLayerDispatch(f.Reference, g);
            h.Components.AddItem(Diagnostics2.Cloner.ConvertTo<App.Items2.GroupItem>(g, null));
            return h;
        }

        /// <summary>
        /// Returns an empty collection rather than null, so callers get nothing of e back.
        /// </summary>
        private static Nodes.NodeCollection ApplyOperationCore(this Nodes.NodeCollection e, Links.IDatum f) {
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.UnsupportedOperationMessage());
            return new Nodes.NodeCollection();
        }

        /// <summary>
        /// For a ChartConfig filter, removes through RemoveNode every node whose property named by
        /// Data.Property has a value in Data.Values, which also drops its links; any other filter
        /// removes nothing. The dataset then holds exactly two named lists, nodes first and
        /// branches second. Example: with Values holding 1 and 2, a node reading 2 is removed and
        /// one reading 3 stays.
        /// </summary>
        private static Links2.Dataset BuildDataset(Nodes.NodeCollection e, Charts.Layout.Filter f) {
            if (f is Charts.Layout.ChartConfig) {
                Charts.Layout.ChartConfig g = f as Charts.Layout.ChartConfig;
                string h = g.Data.Property;
                foreach (App.Core.IResettable i in Queries.GetNodes(e))
                    if (g.Data.Values.Contains(Diagnostics2.Cloner.GetPropertyValue(i, h)))
                        e.RemoveNode(i);
            }

            App.Core.EntityList<App.Core.IResettable> j = new App.Core.EntityList<App.Core.IResettable>();
            j.Items = Queries.GetNodes(e);
            j.Name = Contouring.Text.StringTable.NodesListName();
            App.Core.EntityList<App.Core.IResettable> k = new App.Core.EntityList<App.Core.IResettable>();
            // Links are cast to IResettable to share the nodes' list type; the cast throws for a
            // link type that does not implement it.
            k.Items = e.Items.Cast<App.Core.IResettable>().ToList();
            k.Name = Contouring.Text.StringTable.BranchesListName();
            Links2.Dataset l = new Links2.Dataset();
            l.Entries = new List<App.Core.IResettable>();
            l.Entries.Add(j);
            l.Entries.Add(k);
            return l;
        }

        /// <summary>
        /// The overloads edit e directly, and e itself is returned whichever overload ran,
        /// including the logging fallback.
        /// </summary>
        public static Nodes.NodeCollection ApplyInPlaceOperation(this Nodes.NodeCollection e, Links.IDatum f) {
            ApplyInPlaceCore(e, (dynamic) f);
            return e;
        }

        /// <summary>
        /// Fills in only links with no Line yet, drawing a segment between the locations of the two
        /// end nodes read as Curve2; links that already have a Line keep it. Both ids must be keys
        /// of NodeMap for the lookups to succeed.
        /// </summary>
        private static Nodes.NodeCollection ApplyInPlaceCore(this Nodes.NodeCollection e, Links.DefaultLink f) {
            foreach (Nodes.Connection g in e.Items)
                if (g.Line == null) {
                    Geometry.Primitives.Curve2 h = e.NodeMap[g.StartId] as Geometry.Primitives.Curve2;
                    Geometry.Primitives.Curve2 i = e.NodeMap[g.EndId] as Geometry.Primitives.Curve2;
                    g.Line = new Geometry.Model.Segment() { Start = Chains.NodeAccess.GetLocation(h), End = Chains.NodeAccess.GetLocation(i) };
                }

            return e;
        }

        private static void ApplyInPlaceCore(this Nodes.NodeCollection e, Links.ReferenceLink f) {
            foreach (Nodes.Connection g in e.Items)
                if (g.Line == null) {
                    // The link runs from the Pivot of its start node's label to the Anchor of its
                    // end node's label, the labels that rendering the reference adds to the nodes.
                    App.Items2.LabelItem h = Diagnostics2.Cloner.ConvertTo<App.Items2.LabelItem>(e.NodeMap[g.StartId], null);
                    App.Items2.LabelItem i = Diagnostics2.Cloner.ConvertTo<App.Items2.LabelItem>(e.NodeMap[g.EndId], null);
                    g.Line = new Geometry.Model.Segment() { Start = h.Pivot, End = i.Anchor };
                }
        }

        /// <summary>
        /// Other link types only log; ApplyInPlaceOperation then returns e unchanged.
        /// </summary>
        private static void ApplyInPlaceCore(this Nodes.NodeCollection e, Links.IDatum f)
            => Diagnostics.Logger.LogError(Contouring.Text.StringTable.UnsupportedInPlaceOperationMessage());

        /// <summary>
        /// A null collection or node is logged and yields null; otherwise removal goes by the
        /// node's Uid, so any object with that Uid removes the mapped node.
        /// </summary>
        public static Nodes.NodeCollection RemoveNode(this Nodes.NodeCollection e, App.Core.IResettable f) {
            if (e == null) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.NetworkNullMessage());
                return null;
            }

            if (f == null) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.NodeNullMessage());
                return null;
            }

            e.RemoveNodeById(f.Uid);
            return e;
        }

        /// <summary>
        /// Removes every link that starts or ends at the id before removing the node, so no
        /// remaining link names a missing node. An unknown id only logs a warning and returns e
        /// unchanged. Except also collapses repeated entries among the remaining links under the
        /// links' equality.
        /// </summary>
        public static Nodes.NodeCollection RemoveNodeById(this Nodes.NodeCollection e, Guid f) {
            if (e == null) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.NetworkNullMessage());
                return null;
            }

            if (e.NodeMap.ContainsKey(f)) {
                List<Nodes.Connection> g = e.Items.FindAll(x => x.StartId.Equals(f) || x.EndId.Equals(f)).ToList();
                e.Items = e.Items.Except(g).ToList();
                e.NodeMap.Remove(f);
            } else Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.NodeNotFoundMessage());

            return e;
        }

        /// <summary>
        /// Removes from NodeMap each id that Queries.GetUnusedNodeIds reports for e; Items is not
        /// touched. A null collection logs and yields null.
        /// </summary>
        public static Nodes.NodeCollection ClearNodeEntries(this Nodes.NodeCollection e) {
            if (e == null) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.ClearNetworkNullMessage());
                return null;
            }

            foreach (Guid f in Queries.GetUnusedNodeIds(e))
                e.NodeMap.Remove(f);

            return e;
        }

        /// <summary>
        /// Returns the same instance, not a copy: a WeightedNode is flipped in place by FlipSection
        /// and any other connection passes through unchanged. A null connection takes the second
        /// branch and comes back null.
        /// </summary>
        public static Nodes.Connection CopyBranch(this Nodes.Connection e)
            => e is Nodes.WeightedNode ? FlipSection((Nodes.WeightedNode) e) : PassThroughBranch(e);

        /// <summary>
        /// Reverses a weighted link in place: the start and end ids are swapped and Target is
        /// replaced by the result of Invert. Example: a link from A to B becomes a link from B to
        /// A. Null is logged and yields null.
        /// </summary>
        public static Nodes.WeightedNode FlipSection(this Nodes.WeightedNode e) {
            if (e == null) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.SectionNullMessage());
                return null;
            }

            e.SwapEnds();
            e.Target = Geometry.CurveExtensions2.Invert(e.Target);
            return e;
        }

        /// <summary>
        /// Only WeightedNode links change direction; every other link keeps its ends as they were.
        /// </summary>
        public static Nodes.NodeCollection FlipNetworkBranches(this Nodes.NodeCollection e) {
            if (e == null) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.FlipNetworkNullMessage());
                return null;
            }

            List<Nodes.Connection> f = new List<Nodes.Connection>();

            // Each link goes through CopyBranch, so WeightedNode links are flipped in place and the
            // result holds the same link instances in the same order.
            foreach (Nodes.Connection g in e.Items)
                f.Add(g.CopyBranch());

            e.Items = f;
            return e;
        }

        public static Nodes.Connection PassThroughBranch(this Nodes.Connection e)
            => e;

        /// <summary>
        /// Swaps only the two ids; geometry is left to the caller. Being generic, it hands back the
        /// caller's own type, so FlipSection gets a WeightedNode without a cast.
        /// </summary>
        private static T SwapEnds<T>(this T e) where T : Nodes.Connection {
            Guid f = e.StartId;
            Guid g = e.EndId;
            e.StartId = g;
            e.EndId = f;
            PassThroughBranch(e.Inner);
            return e;
        }

        /// <summary>
        /// Rebuilds the network under f, which maps each current node id to its replacement node.
        /// Every current id must be a key of f, or the lookup throws. NodeMap is rekeyed by each
        /// replacement's Uid, keeping the first when several map to the same Uid. Links are
        /// retargeted in place, and only the first link per ordered start and end pair survives.
        /// Example: with A and B both mapping to X, links A-C and B-C both become X-C and one
        /// stays, while C-X is still kept.
        /// </summary>
        public static Nodes.NodeCollection RemapNodeIds(this Nodes.NodeCollection e, Dictionary<Guid, App.Core.IResettable> f) {
            Dictionary<Guid, App.Core.IResettable> g = new Dictionary<Guid, App.Core.IResettable>();

            foreach (KeyValuePair<Guid, App.Core.IResettable> h in e.NodeMap) {
                App.Core.IResettable i = f[h.Key];
                if (!g.ContainsKey(i.Uid))
                    g.Add(i.Uid, i);
            }

            e.NodeMap = g;
            List<Nodes.Connection> j = new List<Nodes.Connection>();

            foreach (Nodes.Connection k in e.Items) {
                Nodes.Connection l = k.RemapEnds(f);
                // Any scans the kept list once per link, so this step grows with the square of the
                // link count.
                if (!j.Any(x => x.StartId.Equals(l.StartId) && x.EndId.Equals(l.EndId)))
                    j.Add(l);
            }

            e.Items = j;
            return e;
        }

        /// <summary>
        /// Edits e: each end whose id is a key of f takes the mapped node's Uid, and a missing end
        /// is logged with the link's type name and keeps its old id.
        /// </summary>
        private static Nodes.Connection RemapEnds(this Nodes.Connection e, Dictionary<Guid, App.Core.IResettable> f) {
            if (f.ContainsKey(e.StartId))
                e.StartId = f[e.StartId].Uid;
            else
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.MissingStartNodeMessage() + e.GetType().ToString() + Contouring.Text.StringTable.MissingNodeSuffix());
            if (f.ContainsKey(e.EndId))
                e.EndId = f[e.EndId].Uid;
            else
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.MissingEndNodeMessage() + e.GetType().ToString() + Contouring.Text.StringTable.MissingNodeSuffix());
            return e;
        }

        /// <summary>
        /// For each label held by more than one node, appends the StringTable.Text495 text and an
        /// index to every node with it, in NodeMap value order; labels used once stay as they are.
        /// Example: three nodes labelled Pump get that text plus 0, 1 and 2. A null collection logs
        /// and yields null.
        /// </summary>
        public static Nodes.NodeCollection MakeNodeNamesUnique(this Nodes.NodeCollection e) {
            if (e == null) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.RenameNetworkNullMessage());
                return null;
            }

            List<App.Core.IResettable> f = e.NodeMap.Values.ToList();
            // The distinct labels are copied to a list first, so labels written inside the loop
            // are not themselves revisited.
            foreach (string g in f.Select(x => x.Label).Distinct().ToList()) {
                List<App.Core.IResettable> h = f.FindAll(x => x.Label == g);
                if (h.Count > 1)
                    for (int i = 0; i < h.Count; i++) {
                        App.Core.IResettable j = h[i];
                        j.Label = j.Label + Contouring.Text.StringTable.Text495() + i.ToString();
                    }
            }

            return e;
        }

        /// <summary>
        /// Needs exactly two curves, or it logs and returns null. On a deep clone of e, a Point2 is
        /// wrapped in a new T made by its parameterless constructor, and any other curve is cast to
        /// T, which throws if it is not one. Example: a Point2 then a T give a new wrapper as Start
        /// and that T as End.
        /// </summary>
        public static Contouring.Sampling.INodeContainer<T> AssignPairValues<T>(this Contouring.Sampling.INodeContainer<T> e, List<Geometry.Primitives.Curve2> f) where T : Contouring.Sampling.IIndexed {
            if (f.Count != 2) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.PairCountMessage());
                return null;
            }

            Contouring.Sampling.INodeContainer<T> g = Diagnostics2.Cloner.DeepClone<Contouring.Sampling.INodeContainer<T>>(e);

            if (f[0] is Geometry.Model.Point2) {
                g.Start = Activator.CreateInstance<T>();
                g.Start.Point = f[0] as Geometry.Model.Point2;
            } else
                g.Start = (T) f[0];

            if (f[1] is Geometry.Model.Point2) {
                g.End = Activator.CreateInstance<T>();
                g.End.Point = f[1] as Geometry.Model.Point2;
            } else
                g.End = (T) f[1];

            return g;
        }

        /// <summary>
        /// Returns a shallow clone of e whose Point is a deep clone of f. A null e is logged and
        /// yields null.
        /// </summary>
        public static Contouring.Sampling.IIndexed AssignScalarData(this Contouring.Sampling.IIndexed e, Geometry.Model.Point2 f) {
            if (e == null) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.IndexedNullMessage());
                return null;
            }

            Contouring.Sampling.IIndexed g = Diagnostics2.Cloner.ShallowClone<Contouring.Sampling.IIndexed>(e);
            g.Point = Diagnostics2.Cloner.DeepClone<Geometry.Model.Point2>(f);
            return g;
        }

        /// <summary>
        /// Accepts only a curve that DynamicIsClosed reports closed within 1e-06; otherwise it logs
        /// and returns null. On a shallow clone of e, Start and End are replaced by
        /// AssignScalarData copies placed at the curve's first and last points, rather than edited.
        /// </summary>
        public static Contouring.Sampling.INodeContainer<T> AssignPairComplex<T>(this Contouring.Sampling.INodeContainer<T> e, Geometry.Model.Curve3 f) where T : Contouring.Sampling.IIndexed {
            if (!Geometry.GeometryExtensions3.DynamicIsClosed(f, 1e-06)) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.OpenCurveMessage());
                return null;
            }

            Contouring.Sampling.INodeContainer<T> g = Diagnostics2.Cloner.ShallowClone<Contouring.Sampling.INodeContainer<T>>(e);
            g.Start = (T) g.Start.AssignScalarData(Geometry.GeometryExtensions3.GetFirstPoint(f));
            g.End = (T) g.End.AssignScalarData(Geometry.GeometryExtensions3.GetLastPoint(f));
            return g;
        }

        /// <summary>
        /// Shallow clone with a deep clone of f as its Curve; a null e logs and yields null.
        /// </summary>
        public static Contouring.Sampling.ICollectionOwner AssignComplexSource(this Contouring.Sampling.ICollectionOwner e, Geometry.Model.Curve3 f) {
            if (e == null) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.CollectionOwnerNullMessage());
                return null;
            }

            Contouring.Sampling.ICollectionOwner g = Diagnostics2.Cloner.ShallowClone<Contouring.Sampling.ICollectionOwner>(e);
            g.Curve = Diagnostics2.Cloner.DeepClone<Geometry.Model.Curve3>(f);
            return g;
        }

        /// <summary>
        /// Unlike most Assign methods, this edits and returns e itself and stores f without cloning
        /// it.
        /// </summary>
        public static Contouring.Sampling.IPortHolder AssignParamData(this Contouring.Sampling.IPortHolder e, Geometry.Model.Surface f) {
            if (e == null) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.PortHolderNullMessage());
                return null;
            }

            e.Surface = f;
            return e;
        }

        /// <summary>
        /// On a shallow clone, Groups becomes a new list of the shapes cast to TGroup; the cast
        /// throws at the first shape that is not one. e has no null check.
        /// </summary>
        public static Contouring.Sampling.CompositeElement<TOwner, TGroup> AssignCompositeItems<TOwner, TGroup>(this Contouring.Sampling.CompositeElement<TOwner, TGroup> e, List<Geometry.Primitives.Shape> f) where TOwner : Contouring.Sampling.ICollectionOwner where TGroup : Contouring.Sampling.ElementGroup<TOwner> {
            Contouring.Sampling.CompositeElement<TOwner, TGroup> g = Diagnostics2.Cloner.ShallowClone<Contouring.Sampling.CompositeElement<TOwner, TGroup>>(e);
            g.Groups = new List<TGroup>(f.Cast<TGroup>().ToList());
            return g;
        }

        /// <summary>
        /// On a shallow clone, Owners is rebuilt from f by ToOwners, one owner per coordinate in
        /// order.
        /// </summary>
        public static Contouring.Sampling.ElementGroup<T> AssignGroupSource<T>(this Contouring.Sampling.ElementGroup<T> e, IEnumerable<Geometry.Primitives.Coordinate> f) where T : Contouring.Sampling.ICollectionOwner {
            Contouring.Sampling.ElementGroup<T> g = Diagnostics2.Cloner.ShallowClone<Contouring.Sampling.ElementGroup<T>>(e);
            g.Owners = ToOwners<T>(f);
            return g;
        }

        /// <summary>
        /// Sets the composite's own Owners, typed TOwner, the same way AssignGroupSource sets a
        /// group's.
        /// </summary>
        public static Contouring.Sampling.CompositeElement<TOwner, TGroup> AssignCompositeSource<TOwner, TGroup>(this Contouring.Sampling.CompositeElement<TOwner, TGroup> e, IEnumerable<Geometry.Primitives.Coordinate> f) where TOwner : Contouring.Sampling.ICollectionOwner where TGroup : Contouring.Sampling.ElementGroup<TOwner> {
            Contouring.Sampling.CompositeElement<TOwner, TGroup> g = Diagnostics2.Cloner.ShallowClone<Contouring.Sampling.CompositeElement<TOwner, TGroup>>(e);
            g.Owners = ToOwners<TOwner>(f);
            return g;
        }
        /// <summary>
        /// Sets a shallow clone's Boundary from curves. A single input curve is used directly;
        /// otherwise MergeChains joins them within 1e-06. If one curve results, it becomes the
        /// boundary, with a warning if it is not closed. Otherwise a warning is logged and the
        /// boundary is a Path2 of the unmerged inputs in order.
        /// </summary>
        public static Contouring.Sampling.IPinHolder AssignScalarSource(this Contouring.Sampling.IPinHolder e, IEnumerable<Geometry.Primitives.Coordinate> f) {
            if (e == null) {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.ScalarSourceNullMessage());
                return null;
            }

            Contouring.Sampling.IPinHolder g = Diagnostics2.Cloner.ShallowClone<Contouring.Sampling.IPinHolder>(e);
            // Every coordinate must be a Curve3, or the cast throws when the sequence is read.
            IEnumerable<Geometry.Model.Curve3> h = f.Cast<Geometry.Model.Curve3>();

            if (f.Count() != 1)
                h = Geometry.GeometryExtensions2.MergeChains(f.Cast<Geometry.Model.Curve3>().ToList(), 1e-06);

            if (h.Count() == 1) {
                if (!Geometry.GeometryExtensions3.IsClosedCurve(h.First(), 1e-06))
                    Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.OpenBoundaryMessage());

                g.Boundary = h.First();
            } else {
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.UnjoinedCurvesMessage());
                g.Boundary = new Geometry.Model.Path2() { Curves = f.Cast<Geometry.Model.Curve3>().ToList() };
            }

            return g;
        }

        /// <summary>
        /// Keeps input order: a Curve3 is wrapped in a new T, made by its parameterless
        /// constructor, with Curve set, and any other coordinate must already be a T or the cast
        /// throws. Empty input gives an empty list.
        /// </summary>
        private static List<T> ToOwners<T>(IEnumerable<Geometry.Primitives.Coordinate> e) where T : Contouring.Sampling.ICollectionOwner {
            List<T> f = new List<T>();
            foreach (Geometry.Primitives.Coordinate g in e) {
                T h;

                if (g is Geometry.Model.Curve3) {
                    h = Activator.CreateInstance<T>();
                    h.Curve = g as Geometry.Model.Curve3;
                } else
                    h = (T) g;

                f.Add(h);
            }
            return f;
        }
    }
}
