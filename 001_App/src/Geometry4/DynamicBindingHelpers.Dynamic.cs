using System;
using System.Linq;
using App.Contracts3;
using App.Models3;
using Geometry;
using Pricing;
using Resources;

namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {
        /// <summary>The point a batch index names: the collection's entry at that index.</summary>
        private static Vector3D GetVertex(RecordCollection records, int index) => records.Entries[index].Source;


        /// <summary>
        /// A style's numbers are reported only when any of them is set (a style whose numeric
        /// settings are all zero is reported by its kinds alone).
        /// </summary>
        private static bool IsDetailed(IEntity ad) =>
            ad.GetType().GetProperties().Where(p => p.PropertyType == typeof(double) && p.GetIndexParameters().Length == 0)
                .Any(p => (double)p.GetValue(ad) != 0d);

        /// <summary>A label compared as text (record labels are IComparable).</summary>
        private static string ToUpper(this IComparable label) => label?.ToString().ToUpper();

        /// <summary>
        /// A baseline record weighed without factors: ToWeighted(DataRecord) calls it so;
        /// the factor overload gives the record's one-node set when no factors are given.
        /// </summary>
        private static App.Graph2.NodeSet ToWeighted(this Annotations3.IAnalysisBase ad) => ToWeighted(ad, null);

        /// <summary>
        /// A binding's extent rule traced as the quote it is: TraceAll hands the rule, a
        /// rule that is no quote is a missing quote (TraceRays logs it and builds no member).
        /// </summary>
        private static System.Collections.Generic.List<DataRecord> TraceRays(Loading.AbstractTypeRule ad, Curve2 ae, string af, double ah, int ai,
            ref System.Collections.Generic.Dictionary<Loading.AbstractTypeRule, object> aj) => TraceRays(ad as Loading.PriceQuote, ae, af, ah, ai, ref aj);

        /// <summary>
        /// A node as a weighted set: the one-node set of weight 1, the conversion
        /// SeriesConversions.ToWeighted(Node) makes.
        /// </summary>
        private static App.Graph2.NodeSet ToNodeSet(this App.Graph2.Node node) => Measurement.Aggregation.SeriesConversions.ToWeighted(node);

        /// <summary>
        /// The curves of a catalog's child group, as those of the catalog itself: its
        /// region's segments, arcs and chains expanded.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Curve2> GetCurves(this Group2 ad) =>
            Geometry.Sections.ShapeExtensions.CollectSegments((Records4.IPersistable)ad, true);

        /// <summary>A curve turned about an axis through the origin (= DispatchRotation).</summary>
        private static Curve2 Rotate(this Curve2 curve, Vector3 axis, double angle) =>
            App.Geometry.GeometryExtensions2.DispatchRotation(curve, Vector3D.Zero, axis, angle);

        /// <summary>A curve offset in its plane by the distance (= OffsetPoint).</summary>
        private static Curve2 Offset(this Curve2 curve, double distance) =>
            App.Geometry.GeometryExtensions2.OffsetPoint(curve, distance);

        /// <summary>A profile counts when it passes the usual check.</summary>
        private static bool IsFinite(Profile profile) => !Validate(profile, StringTable.Text010(), StringTable.IntegrateName());
    }
}
