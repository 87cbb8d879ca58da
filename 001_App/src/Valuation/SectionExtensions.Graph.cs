/*
 * Converts binding sets, parent and pivot bindings, records and entry lists into polylines,
 * shapes, solids and `Graph3` objects, and compares bindings for equality. Several entry points
 * (`ToGraph`, `GetLoadFactor`) cast their argument to `dynamic`, so the overload of `BuildGraph`
 * or `ComputeLoadFactor` is chosen by runtime type. `BuildGraph(IBindingSet)` ties these together:
 * it builds a graph per child, subtracts the children's region area from the root loop's area, and
 * builds the placement's graph from the remainder before merging them all. Null or invalid inputs
 * are usually logged and yield null, 0 or an empty list rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Geometry;
using App.Geometry;
using App.Contracts3;
using Records4;
using Forces;
using Models;
using Measurement.Aggregation;
using App.Graph2;
using Geometry.Sections;
using Loading;
using Diffing;
using Diagnostics;
using Resources;
namespace Valuation
{
    public static partial class SectionExtensions
    {
        /// <summary>
        /// Walks the linked curves starting at `Root` and converts each with a cached delegate; a
        /// null set is logged and gives an empty list, not null.
        /// </summary>
        public static List<Polyline> GetPolylines(this IBindingSet k)
        {
            if(k == (IBindingSet)null){
                Logger.Error(StringTable.BindingSetNullText());
                return new List<Polyline>();
            }
            return ((IEnumerable<Curve2>)GeometryExtensions3.AsLinkList(k.Root)).Select<Curve2, Polyline>(DelegateCache.Instance.SolvePointA).ToList();
        }
        /// <summary>
        /// Same as the binding-set overload, but starts from `Parent` and uses a different cached
        /// converter.
        /// </summary>
        public static List<Polyline> GetPolylines(this IParentBinding k)
        {
            if(k == (IParentBinding)null){
                Logger.Error(StringTable.ParentBindingNullText());
                return new List<Polyline>();
            }
            return ((IEnumerable<Curve2>)GeometryExtensions3.AsLinkList(k.Parent)).Select<Curve2, Polyline>(DelegateCache.Instance.SolvePointB).ToList();
        }
        /// <summary>
        /// Runtime-dispatch target for `NoteRecord` parents; it contributes a graph with no nodes.
        /// </summary>
        public static Graph3 BuildGraph(this NoteRecord k)
        {
            return new Graph3();
        }
        public static Graph3 ToGraph(this IParentBinding k)
        {
            // The overload is chosen at run time from the concrete type of `k`; if no `BuildGraph`
            // overload fits that type, the runtime binder throws.
            return BuildGraph((dynamic)k);
        }
        public static Curve2 GetShape(this IPivotBinding k)
        {
            return k?.Pivot;
        }
        /// <summary>
        /// Returns null unless `Root` is a `ConstraintGroup` whose `Parent` is set; otherwise the
        /// outer curve is decomposed against the children's points with a 1e-6 tolerance.
        /// </summary>
        public static Geometry.Element2 GetShape(this IBindingSet k)
        {
            Curve2 l = (k?.Root as ConstraintGroup)?.Parent;
            if(l == (Curve2)null){
                return null;
            }
            // Children whose point fails `IsPointSet` are dropped; if `Children` is null, `m` is
            // null and is passed on as such.
            List<Curve2> m = k?.Children?.Select<IParentBinding, Curve2>(DelegateCache.Instance.GetPointFromNode).Where(DelegateCache.Instance.IsPointSet).ToList();
            return GeometryFactory.DecomposeShape(l, m, 1e-06);
        }
        public static Component GetShape(this Account k)
        {
            return k?.Owner;
        }
        /// <summary>
        /// Stacks one layer per entry, each as thick as the entry's `Weight`. For example, weights
        /// 2 and 3 give layers z=0..2 and z=2..5. With `l` false, the stack is shifted down by the
        /// total (5), to span -5..0, and its order is reversed. If `Target` is not an `EntryList`,
        /// the `as` cast yields null and `.Entries` throws.
        /// </summary>
        public static Component BuildSolid(this OrderRecord k, bool l = false)
        {
            if(k == (OrderRecord)null){
                Logger.Error(StringTable.OrderRecordNullText());
                return null;
            }
            List<Models.Sample> n = (k.Target as EntryList).Entries;
            List<Component> o = new List<Component>();
            double p = 0;
            foreach(Models.Sample q in n)
            {
                // Edges are rebuilt from `Origin15` for every layer, so each layer starts from the
                // untranslated outline.
                IEnumerable<Curve2> r = GeometryExtensions3.ToEdges(k.Origin15);
                Vector3 s = new Vector3();
                s.Z = p;
                Vector3 t = new Vector3();
                t.Z = q.Weight;
                List<ConstraintSample> u = new List<ConstraintSample>();
                foreach(Curve2 v in r)
                {
                    // Each edge is moved to the layer's bottom `s` and oriented along `t`, whose
                    // length is the layer thickness.
                    u.Add(GeometryFactory.CreateOrientedItem(GeometryExtensions2.TranslatePrimitive(v, s), t, true));
                }
                // A single extruded edge is used on its own. Several edges are bracketed by
                // copies of Origin15 at the layer's bottom and top.
                if(u.Count() == 1){
                    o.Add((Component)u[0]);
                }else{
                    o.Add((Component)GeometryExtensions2.TranslateVertex(k.Origin15, s));
                    o.AddRange(u);
                    o.Add((Component)GeometryExtensions2.TranslateVertex(k.Origin15, new Vector3() {Z = p + q.Weight}));
                }
                // `p` is the running bottom height; after the loop it holds the total stack
                // height.
                p += q.Weight;
            }
            // Returns the stack as built, from z=0 upward.
            if(l){
                return new ShapeGroup() {Members = o};
            }
            Vector3 x = new Vector3();
            x.Z = -p;
            List<Component> y = new List<Component>();
            foreach(Component aa in o)
            {
                y.Add(GeometryExtensions2.Translate(aa, x));
            }
            // After the shift the last layer lies at the top (just below z=0), so reversing puts
            // it first.
            y.Reverse();
            return new ShapeGroup() {Members = y};
        }
        /// <summary>
        /// Chains whose ends lie within 1e-6 are merged first; each merged chain is then
        /// transformed by `l` and tagged with `m` as its bias.
        /// </summary>
        static ShapeGroup PlaceCurves(List<Curve2> k, Matrix4x4 l, Vector3 m)
        {
            List<Component> n = new List<Component>();
            List<CompositeCurve> o = GeometryExtensions.MergeCloseChains(k, 1e-06);
            for(int p = 0; p < o.Count; p++)
            {
                Curve2 q = o[p];
                q = GeometryExtensions2.TransformItem(q, l);
                n.Add(new ConstraintSample() {Constraint = q, Bias = m});
            }
            return new ShapeGroup() {Members = n};
        }
        /// <summary>
        /// Element [i,j] is the dot product of unit axis i with frame vector j, so the columns of
        /// `u` are `r`, `t = s × r` and `s`. Nothing here normalises `m` or checks that it is
        /// perpendicular to `l`; the caller passes a normalised `l`. The result is composed as
        /// translation to `k` × frame × axis swap.
        /// </summary>
        static Matrix4x4 GetPlacementMatrix(Vector3D k, Vector3 l, Vector3 m)
        {
            Vector3 n = k - Vector3D.Zero;
            Vector3 o = Vector3.UnitX;
            Vector3 p = Vector3.UnitY;
            Vector3 q = Vector3.UnitZ;
            Vector3 r = l;
            Vector3 s = m;
            Vector3 t = GeometryExtensions3.Cross(s, r);
            Matrix4x4 u = new Matrix4x4();
            u.Elements[0, 0] = GeometryExtensions3.Dot(o, r);
            u.Elements[0, 1] = GeometryExtensions3.Dot(o, t);
            u.Elements[0, 2] = GeometryExtensions3.Dot(o, s);
            u.Elements[1, 0] = GeometryExtensions3.Dot(p, r);
            u.Elements[1, 1] = GeometryExtensions3.Dot(p, t);
            u.Elements[1, 2] = GeometryExtensions3.Dot(p, s);
            u.Elements[2, 0] = GeometryExtensions3.Dot(q, r);
            u.Elements[2, 1] = GeometryExtensions3.Dot(q, t);
            u.Elements[2, 2] = GeometryExtensions3.Dot(q, s);
            u.Elements[3, 3] = 1;
            return GeometryFactory.TranslationMatrix(n) * u * GetAxisSwapMatrix();
        }
        /// <summary>
        /// The three row vectors (Z, X, Y) dotted with X, Y, Z give a permutation matrix with ones
        /// only at [0,2], [1,0], [2,1] and [3,3].
        /// </summary>
        static Matrix4x4 GetAxisSwapMatrix()
        {
            Vector3 k = Vector3.UnitX;
            Vector3 l = Vector3.UnitY;
            Vector3 m = Vector3.UnitZ;
            Vector3 n = Vector3.UnitZ;
            Vector3 o = Vector3.UnitX;
            Vector3 p = Vector3.UnitY;
            Matrix4x4 q = new Matrix4x4();
            q.Elements[0, 0] = GeometryExtensions3.Dot(n, k);
            q.Elements[0, 1] = GeometryExtensions3.Dot(n, l);
            q.Elements[0, 2] = GeometryExtensions3.Dot(n, m);
            q.Elements[1, 0] = GeometryExtensions3.Dot(o, k);
            q.Elements[1, 1] = GeometryExtensions3.Dot(o, l);
            q.Elements[1, 2] = GeometryExtensions3.Dot(o, m);
            q.Elements[2, 0] = GeometryExtensions3.Dot(p, k);
            q.Elements[2, 1] = GeometryExtensions3.Dot(p, l);
            q.Elements[2, 2] = GeometryExtensions3.Dot(p, m);
            q.Elements[3, 3] = 1;
            return q;
        }
        /// <summary>
        /// Equal only when both are non-null and share the same runtime type and `Kind`. Identical
        /// placements (including both null) then decide true. Otherwise placements must share a
        /// `Name` and have no property differences; a null or empty difference map counts as equal.
        /// `Root` and `Children` are not compared.
        /// </summary>
        public static bool IsSameAs(this IBindingSet k, IBindingSet l)
        {
            if(k == (IBindingSet)null || l == (IBindingSet)null){
                return false;
            }
            if(k.GetType() != l.GetType()){
                return false;
            }
            if(k.Kind != l.Kind){
                return false;
            }
            if(k.Placement == l.Placement){
                return true;
            }
            if(k.Placement == null || l.Placement == null){
                return false;
            }
            if(k.Placement.Name != l.Placement.Name){
                return false;
            }
            Dictionary<string, Tuple<object, object>> w = ComparisonExtensions.GroupDifferences(k.Placement, l.Placement, new DefaultQuery());
            return w == (Dictionary<string, Tuple<object, object>>)null || !w.Any();
        }
        /// <summary>
        /// Only the runtime types are compared; no content is checked.
        /// </summary>
        public static bool IsSameAs(this IParentBinding k, IParentBinding l)
        {
            if(k == (IParentBinding)null || l == (IParentBinding)null){
                return false;
            }
            return k.GetType() == l.GetType();
        }
        /// <summary>
        /// A flag from `ReportMissing` on either account, or later on either balance, makes the
        /// result false. The same balance reference, or matching names with no property
        /// differences, makes it true.
        /// </summary>
        public static bool IsSameAs(this Account k, Account l)
        {
            if(ReportMissing(k, StringTable.Text010(), StringTable.MatchesMethodText()) || ReportMissing(l, StringTable.Text010(), StringTable.MatchesMethodText())){
                return false;
            }
            if(k.Balance == l.Balance){
                return true;
            }
            if(ReportMissing(k.Balance, StringTable.Text010(), StringTable.MatchesMethodText()) || ReportMissing(l.Balance, StringTable.Text010(), StringTable.MatchesMethodText())){
                return false;
            }
            if(k.Balance.Name != l.Balance.Name){
                return false;
            }
            Dictionary<string, Tuple<object, object>> x = ComparisonExtensions.GroupDifferences(k.Balance, l.Balance, new DefaultQuery());
            return x == (Dictionary<string, Tuple<object, object>>)null || !x.Any();
        }
        /// <summary>
        /// A null binding is logged and yields 0; otherwise the runtime type picks the
        /// `ComputeLoadFactor` overload.
        /// </summary>
        public static double GetLoadFactor(this IParentBinding k)
        {
            if(k == (IParentBinding)null){
                Logger.Error(StringTable.ParentBindingLengthNullText());
                return 0;
            }
            return ComputeLoadFactor((dynamic)k);
        }
        /// <summary>
        /// Adds one node per entry, scaled by `l`. Example: `l`=10, `Weight`=0.2 and
        /// `Details.Weight`=5 give LowerBound 2, Mean 10 and UpperBound 5·10·0.2=10. An entry with
        /// null `Details` throws at `UpperBound`.
        /// </summary>
        public static Graph3 BuildGraph(this EntryList k, double l)
        {
            if(k == (EntryList)null){
                return null;
            }
            Graph3 m = new Graph3();
            foreach(Models.Sample n in k.Entries)
            {
                App.Graph2.Sample q = new App.Graph2.Sample();
                q.Anchor = n.Details;
                q.LowerBound = l * n.Weight;
                q.Mean = l;
                q.UpperBound = n.Details.Weight * l * n.Weight;
                q.SampleCount = 1;
                m.Nodes.Add(q);
            }
            return m;
        }

            /// <summary>
            /// The runtime type of `k` selects the `BuildGraph` overload; an `EntryList` reaches
            /// the entry-list version with `l` as the scale.
            /// </summary>
            public static Graph3 ToGraph(this ConvertedValue k, double l)
        {
            return BuildGraph((dynamic)k, l);
        }

        /// <summary>
        /// `l` becomes the area of the `Recipient` loop at a 1e-6 tolerance; `Signer` must be an
        /// `EntryList` for that dispatch to succeed.
        /// </summary>
        public static Graph3 BuildGraph(this RefundRecord k)
        {
            if(k == (RefundRecord)null){
                Logger.Error(StringTable.RecordNullText());
                return null;
            }
            if(k.Recipient == null){
                Logger.Error(StringTable.RecordGroupNullText());
                return null;
            }
            if(!(k.Signer is EntryList)){
                Logger.Error(StringTable.RecordEntriesInvalidText());
                return null;
            }
            return k.Signer.ToGraph(GeometryExtensions3.LoopArea(k.Recipient, 1e-06));
        }

        /// <summary>
        /// Mirrors the refund version, using `Start` as the loop and `Limits` as the entries.
        /// </summary>
        public static Graph3 BuildGraph(this ContractRecord k)
        {
            if(k == (ContractRecord)null){
                Logger.Error(StringTable.RecordNullText());
                return null;
            }
            if(k.Start == null){
                Logger.Error(StringTable.RecordGroupNullText());
                return null;
            }
            if(!(k.Limits is EntryList)){
                Logger.Error(StringTable.RecordEntriesInvalidText());
                return null;
            }
            return k.Limits.ToGraph(GeometryExtensions3.LoopArea(k.Start, 1e-06));
        }
        /// <summary>
        /// Requires a set, `Root` and `Placement`. Example: root loop area 100 and children regions
        /// of 10 and 15 leave 75 for the placement graph. A null `Children` collection throws in
        /// the loop.
        /// </summary>
        public static Graph3 BuildGraph(this IBindingSet k)
        {
            if(k == (IBindingSet)null){
                Logger.Error(StringTable.GraphBindingSetNullText());
                return null;
            }
            if(k.Root == null){
                Logger.Error(StringTable.GraphRootNullText());
                return null;
            }
            if(k.Placement == null){
                Logger.Error(StringTable.GraphPlacementNullText());
                return null;
            }
            double n = 0;
            List<Graph3> o = new List<Graph3>();
            foreach(IParentBinding p in k.Children)
            {
                Graph3 q = p.ToGraph();
                // A single child without a graph makes the whole result null, and nothing is
                // logged at this point.
                if(q == (Graph3)null){
                    return null;
                }
                o.Add(q);
                n += Geometry.Sections.ShapeExtensions.ComputeRegionArea((IPersistable)p);
            }
            // The placement covers only the area not taken by children, so it is appended after
            // every child has been summed.
            o.Add(k.Placement.ToGraph(GeometryExtensions3.LoopArea(k.Root, 1e-06) - n));
            // Merges the children's graphs and the placement's graph, passing no query
            // configuration.
            return PortfolioAggregator.MergeGroups(o, (QueryConfig)null);
        }
        public static List<OrderRecord> ToOrderRecords(this List<IEntity> k)
        {
            // Reassigning `k` changes only the local reference; the caller's variable still points
            // to its original list.
            k = Cloner.FilterOfType(k, typeof(OrderRecord));
            List<OrderRecord> w = new List<OrderRecord>();
            foreach(IEntity l in k)
            {
                w.Add(l as OrderRecord);
            }
            return w;
        }

        /// <summary>
        /// Needs a straight pivot: a `LineSegment` is used as is, and a `Polyline` is reduced to
        /// its first and last corners. Any other curve type gives a warning and null. `Extent` must
        /// be a `PriceQuote` whose source has links; those links are placed in a frame at the
        /// segment's start.
        /// </summary>
        public static Component BuildSolid(this IPivotBinding k)
        {
            if(k == (IPivotBinding)null){
                Logger.Error(StringTable.PivotBindingNullText());
                return null;
            }
            if(k.Pivot == null){
                Logger.Error(StringTable.PivotNullText());
                return null;
            }
            LineSegment l = k.Pivot as LineSegment;
            if(l == (LineSegment)null){
                Polyline m = k.Pivot as Polyline;
                if(m != (Polyline)null){
                    l = new LineSegment();
                    l.First = m.Corners.First();
                    l.Second = m.Corners.Last();
                }
                // The warning fires for non-polylines, and for polylines with more than two
                // corners, whose inner corners are ignored.
                if(m == (Polyline)null || m != (Polyline)null && m.Corners.Count() > 2){
                    Logger.Warning(StringTable.PivotCurveTypeText() + k.Pivot.GetType().Name + StringTable.Text166());
                }
                if(m == (Polyline)null){
                    return null;
                }
            }
            Vector3 n = GeometryFactory.VectorBetween(l.First, l.Second);
            Vector3 o = GeometryExtensions3.OffsetCurve(l, 0);
            AbstractTypeRule p = k.Extent;
            PriceQuote q = p as PriceQuote;
            if(q == (PriceQuote)null){
                Logger.Error(StringTable.ExtentNotQuoteText());
                return null;
            }
            List<Curve2> r = q.Source.Links.ToList();
            if(r == (List<Curve2>)null || !r.Any()){
                Logger.Error(StringTable.QuoteSourceEmptyText() + k.GetType().Name + StringTable.Text166());
                return null;
            }
            // The frame uses the normalised direction, while `PlaceCurves` receives the
            // unnormalised vector `n` as bias.
            Matrix4x4 s = GetPlacementMatrix(l.First, GeometryExtensions2.Normalize(n), o);
            return PlaceCurves(r, s, n);
        }

        /// <summary>
        /// Both pivots must exist, be at least 1e-6 long and be closed within 1e-6; unclosed pivots
        /// also log a warning. `CompareDirection` must return exactly 1, and the `ToSchedule`
        /// vectors must lie within 1e-6 in angle. `Extent` is then compared the same way placements
        /// are.
        /// </summary>
        public static bool IsSameAs(this IPivotBinding k, IPivotBinding l)
        {
            if(k == (IPivotBinding)null || l == (IPivotBinding)null){
                return false;
            }
            if(k.GetType() != l.GetType()){
                return false;
            }
            // Reading the grouping: a null or too-short pivot on either side makes the result
            // false.
            if(!(k.Pivot != null && !(GeometryExtensions3.LengthDynamic(k.Pivot) < 1e-06) && l.Pivot != null) || GeometryExtensions3.LengthDynamic(l.Pivot) < 1e-06){
                return false;
            }
            if(!GeometryExtensions3.IsClosedDynamic(k.Pivot, 1e-06) || !GeometryExtensions3.IsClosedDynamic(l.Pivot, 1e-06)){
                Logger.Warning(StringTable.CurveNotClosedText());
                return false;
            }
            int u = GeometryExtensions3.CompareDirection(GeometryExtensions3.ToAmount(k.Pivot), GeometryExtensions3.ToAmount(l.Pivot), 1e-06);
            if(u != 1){
                return false;
            }
            if(GeometryExtensions3.VectorAngle(ToSchedule(k), ToSchedule(l)) > 1e-06){
                return false;
            }
            if(k.Extent == l.Extent){
                return true;
            }
            if(k.Extent == (AbstractTypeRule)null || l.Extent == (AbstractTypeRule)null){
                return false;
            }
            if(k.Extent.Name != l.Extent.Name){
                return false;
            }
            Dictionary<string, Tuple<object, object>> v = ComparisonExtensions.GroupDifferences(k.Extent, l.Extent, new DefaultQuery());
            return v == (Dictionary<string, Tuple<object, object>>)null || !v.Any();
        }

        /// <summary>
        /// The parent's shape comes first, then each child's section. Null parts are logged as
        /// warnings and skipped, so the collection can be empty. A null `k` throws.
        /// </summary>
        public static Component GetShape(this EntryGroup k)
        {
            List<Component> l = new List<Component>();
            Component m = k.Parent.GetShape();
            if(m != (Component)null){
                l.Add(m);
            }else{
                Logger.Warning(StringTable.GroupParentMissingText());
            }
            List<Curve2> n = k.Children.Select<LedgerEntry, Curve2>(DelegateCache.Instance.GetSectionFromItem).ToList();
            foreach(Curve2 o in n)
            {
                if(o != (Curve2)null){
                    l.Add((Component)o);
                }else{
                    Logger.Warning(StringTable.GroupChildMissingText());
                }
            }
            return GeometryFactory.CreateCollection(l);
        }
    }
}
