using System;
using System.Collections.Generic;
using System.Linq;
using App.Charts;
using App.Contracts3;
using App.Geometry;
using App.Graph2;
using App.Model.Records;
using App.Models4;
using Diagnostics;
using Elements2;
using Geometry;
using Geometry.Sections;
using Models;
using Records4;
using Resources;
using Valuation;
using Sample = Models.Sample;

namespace Analysis
{
    public static partial class GeometryExtensions
    {


        public static TripleHolder<List<Curve2>, List<Curve2>, List<Curve2>> GetAllResults(this Container aa, double ab = 1E-06, double ac = 1E-06, double ad = 1E-06)
        {
            TripleHolder<List<Curve2>, List<Curve2>, List<Curve2>> ae = new TripleHolder<List<Curve2>, List<Curve2>, List<Curve2>>() { First = new List<Curve2>(), Second = new List<Curve2>(), Third = new List<Curve2>() };
            if (aa == null) return ae;
            // FindNearestEdge may return null, and that null is still added, so First holds one
            // element that can be null.
            ae.First.Add(FindNearestEdge(aa, ab, ac, ad));
            ae.Second.AddRange(GetInlierArcs(aa, ab, ac, ad));
            ae.Third.Add(FindWidestCrossing(aa, ab, ac, ad));
            return ae;
        }

        public static string MostCommonLabel(this List<Order> aa)
        {
            Dictionary<string, int> ab;
            List<string> ac = GetDistinctLabels(aa);
            ab = new Dictionary<string, int>();

            // Counts are pre-seeded from the distinct labels. A note missing from that set would
            // throw on increment, and the empty label is skipped.
            foreach (string ad in ac) ab.Add(ad, 0);

            foreach (Order ae in aa)
            {
                foreach (string af in ae.Notes)
                {
                    if (af != StringTable.EmptyLabel()) ab[af] += 1;
                }
            }
            // Ties resolve to the first maximum in dictionary order. With no labels, the key is
            // null.
            KeyValuePair<string, int> ah = ab.Where(ai => ai.Value == ab.Values.Max()).FirstOrDefault();
            return ah.Key;
        }
}
}
