/*
 * Merges the links and weights of one set of nodes into another, attaches elements to nodes whose
 * description matches a label, and rescores a node from its strength links. The MergeSeries
 * overloads for NodeSet, Series and Graph3 unwrap their nodes, pass them to the enumerable
 * overload, and rewrap the result with the original weights, values or sample statistics. That
 * overload pairs each base node with a match from SeriesExtensions2.MapToMatches and hands each
 * pair to MergeWith. Changed nodes are built from Cloner.DeepClone copies rather than edited in
 * place.
 */
#region namespaces
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using Application = Autodesk.Revit.ApplicationServices.Application;
using System.Windows.Shapes;
using Path = System.IO.Path;
using TextBox = System.Windows.Controls.TextBox;
using ComboBox = System.Windows.Controls.ComboBox;
using System.Drawing;
using System.Windows.Controls;
using System.Windows;
using MathNet.Numerics.LinearAlgebra;
using UnitsNet;
using Point = System.Windows.Point;
using WF = System.Windows.Forms;
using App.Graph2;
using Configuration3;
using Diagnostics;
using Resources;
#endregion
namespace Measurement.Aggregation
{
    public static class SeriesExtensions
    {
        public static IEnumerable<Node> MergeSeries(this IEnumerable<Node> m, IEnumerable<Node> n, bool Overwrite = true, bool ProductsAreNamespaced = true)
        {
            if (Cloner.ReportIfNull(m, StringTable.Text010(), StringTable.MergeTarget()))
                return null;
            else if ((n == null) || (!n.Any()))
            {
                Logger.WarningLog(StringTable.NothingToMergeNodes());
                return m;
            }
            List<Node> Bases = m.ToList();
            // MapToMatches is read by index for every base, so its list must line up with Bases,
            // holding null where a base has no match; an unmatched base is passed through as the
            // same instance, keeping the output the same length and order as the input.
            List<Node> Matches = SeriesExtensions2.MapToMatches(Bases, n.ToList());
            List<Node> Merged = new List<Node>();
            for (int i = 0; i < Bases.Count; i++)
            {
                if (Matches[i] != null) Merged.Add(MergeWith(Bases[i], Matches[i], Overwrite, ProductsAreNamespaced));
                else Merged.Add(Bases[i]);
            }
            return Merged;
        }
        public static NodeSet MergeSeries(this NodeSet m, IEnumerable<Node> n, bool Overwrite = true, bool ProductsAreNamespaced = true)
        {
            if (m == null)
                return null;
            else if (n == null || !n.Any())
            {
                Logger.WarningLog(StringTable.NothingToMergeNodeSet());
                return m;
            }
            // Only the elements are merged; the weights are reused as they were, which relies on
            // the merge keeping count and order.
            return new NodeSet(MergeSeries((IEnumerable<Node>)m.Elements, n, Overwrite, ProductsAreNamespaced), m.Weights);
        }
        public static Series MergeSeries(this Series m, IEnumerable<Node> n, bool Overwrite = true, bool ProductsAreNamespaced = true)
        {
            if (m == null)
                return null;
            else if (n == null || !n.Any())
            {
                Logger.WarningLog(StringTable.NothingToMergeSeries());
                return m;
            }
            return new Series(MergeSeries((IEnumerable<Node>)m.Points, n, Overwrite, ProductsAreNamespaced), m.Values);
        }
        public static Graph3 MergeSeries(this Graph3 m, IEnumerable<Node> n, bool Overwrite = true, bool ProductsAreNamespaced = true)
        {
            if (m == null)
                return null;
            else if (n == null || !n.Any())
            {
                Logger.WarningLog(StringTable.NothingToMergeGraph());
                return m;
            }
            // Samples are matched to merged anchors by index k, which holds because the merge
            // returns one node per anchor in the same order; every statistic is copied into a new
            // Sample rather than reassigning the source graph's samples.
            List<Node> Merged = MergeSeries(m.Nodes.Select(x => x.Anchor), n, Overwrite, ProductsAreNamespaced).ToList();
            List<Sample> Samples = new List<Sample>();
            for (int k = 0; k < Merged.Count; k++)
            {
                Sample s = m.Nodes[k];
                Sample merged = new Sample()
                {
                    Anchor = Merged[k],
                    LowerBound = s.LowerBound,
                    UpperBound = s.UpperBound,
                    Mean = s.Mean,
                    Median = s.Median,
                    Variance = s.Variance,
                    StandardDeviation = s.StandardDeviation,
                    SampleCount = s.SampleCount,
                    Skewness = s.Skewness,
                    Kurtosis = s.Kurtosis
                };
                Samples.Add(merged);
            }
            return new Graph3() { Nodes = Samples };
        }
        public static Node MergeWith(this Node m, Node n, bool Overwrite, bool ProductsAreNamespaced)
        {
            if (m == null)
            {
                Logger.ExceptionLog(StringTable.NodeNullForMerge());
                return null;
            }
            else if (n == null)
            {
                Logger.WarningLog(StringTable.MergeSourceNull());
                return m;
            }
            // The clone gets a fresh Links list copied from m, so the adds and removals below
            // leave m's list as it was.
            Node d = Cloner.DeepClone(m);
            d.Links = new List<Element2>(m.Links);
            // A NaN weight in m is filled from n even without Overwrite; otherwise n's weight
            // replaces it only when Overwrite is set and n's weight is a number. With m.Weight 1
            // and n.Weight 2 the result is 2 when overwriting and 1 when not.
            if (double.IsNaN(d.Weight)) d.Weight = n.Weight;
            else if (Overwrite && !double.IsNaN(n.Weight)) d.Weight = n.Weight;
            if (!ProductsAreNamespaced)
            {
                // The existing types are read from m, and a type leaves that list once its old
                // links are removed, so several items of one type in n all survive overwriting:
                // the first removes the old ones and the later ones only add.
                var existingtypes = m.Links.Select(x => x.GetType()).ToList();
                foreach (var item in n.Links)
                {
                    var t = item.GetType();
                    if (Overwrite)
                    {
                        if (existingtypes.RemoveAll(x => x == t) > 0)
                        {
                            d.Links.RemoveAll(x => x.GetType() == t);
                        }
                        d.Links.Add(item);
                    }
                    else
                    {
                        // Without Overwrite an item is added only when m had no link of its type;
                        // existingtypes is not updated here, so several new items of one type are
                        // all added.
                        if (!existingtypes.Contains(t))
                        {
                            d.Links.Add(item);
                        }
                    }
                }
            }
            else
            {
                // Links are grouped by the namespace of their runtime type, so when overwriting,
                // one item from n replaces every link of m in that namespace: with links of types
                // A.X and A.Y, an item of type A.Z removes both.
                var existingnamespaces = new HashSet<string>(m.Links.Select(x => x.GetType().Namespace));
                foreach (var item in n.Links)
                {
                    var t = item.GetType().Namespace;
                    if (Overwrite)
                    {
                        if (existingnamespaces.Contains(t))
                        {
                            d.Links.RemoveAll(x => x.GetType().Namespace == t);
                            // Dropping the namespace after the first replacement stops later items
                            // of that namespace from n deleting the one just added.
                            existingnamespaces.Remove(t);
                        }
                        d.Links.Add(item);
                    }
                    else
                    {
                        if (!existingnamespaces.Contains(t))
                        {
                            d.Links.Add(item);
                        }
                    }
                }
            }
            return d;
        }
        /// <summary>
        /// Labels in l pair with elements in b by position; more labels than elements is an error,
        /// and missing labels count as blank.
        /// </summary>
        public static IEnumerable<Node> RenameSeries(this IEnumerable<Node> m, List<string> l, List<Element2> b)
        {
            if (l.Count > b.Count)
            {
                Logger.ExceptionLog(StringTable.MoreNamesThanElements());
                return null;
            }
            List<string> LabelNames = new List<string>(l);
            LabelNames.AddRange(new string[b.Count - l.Count]);
            List<Element2> Elements = new List<Element2>(b);
            // After padding with null labels up to b.Count, this walks backwards so RemoveAt keeps
            // the remaining indexes valid while blank labels are dropped with their elements; l =
            // {"a", "", "c"} with four elements keeps a with b[0] and c with b[2].
            for (int i = LabelNames.Count - 1; i >= 0; i--)
            {
                if (string.IsNullOrWhiteSpace(LabelNames[i]))
                {
                    LabelNames.RemoveAt(i);
                    Elements.RemoveAt(i);
                }
            }
            // Distinctness is checked after blanks are removed, so several blank labels are
            // allowed but a repeated name makes the whole call return null.
            if (LabelNames.Count != LabelNames.Distinct().Count())
            {
                Logger.ExceptionLog(StringTable.NamesNotUnique());
                return null;
            }
            // Each node whose Description equals a label gets a clone with that label's element
            // appended; other nodes are returned as they are, and ToList runs the mapping once, at
            // call time.
            return m.Select(
                    delegate (Node x)
                    {
                        for (int i = 0; i < LabelNames.Count; i++)
                        {
                            if (x.Description == LabelNames[i])
                            {
                                var d = Cloner.DeepClone(x);
                                d.Links.Add(Elements[i]);
                                return d;
                            }
                        }
                        return x;
                    })
                    .ToList();
        }
        /// <summary>
        /// Scores a clone of the node from its IStrength links using the optional parameter set t;
        /// a NaN aggregate leaves the cloned weight as it was.
        /// </summary>
        public static Node ApplyScore(this Node m, ParameterSet t = null)
        {
            if (m == null)
            {
                Logger.ExceptionLog(StringTable.NodeNullForScore());
                return null;
            }
            var c = Cloner.DeepClone(m);
            var massAttribute = SeriesExtensions2.Aggregate(m.Links.OfType<IStrength>(), t, true);
            if (!double.IsNaN(massAttribute))
                c.Weight = massAttribute;
            return c;
        }
    }
}
