/*
 * Converts between the aggregation containers Series, Graph3, NodeSet, Node and Element2, logging
 * through Logger and returning null when an input is null, unpopulated or has node and value lists
 * of different lengths. The ToWeighted overloads that take values build a NodeSet whose weights
 * are scaled to sum to 1. The ToWeightings overloads build a Series that keeps the raw values or
 * multiplies them by a caller's factor. The methods share no state.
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
using Diagnostics;
using Resources;
#endregion
namespace Measurement.Aggregation
{
    public static partial class SeriesConversions
    {
        /// <summary>
        /// Casts a Series to a Graph3; a null series is logged and gives null instead of reaching
        /// the cast.
        /// </summary>
        public static Graph3 AsTable(this Series c)
        {
            if (c == null)
            {
                Logger.ExceptionLog(StringTable.SeriesNullForTable());
                return null;
            }
            return (Graph3)c;
        }
        /// <summary>
        /// Pairs nodes with weights after checking both for null and for equal counts; weights
        /// already summing to 1 within 1e-6 pass through unchanged.
        /// </summary>
        public static NodeSet ToWeighted(IEnumerable<Node> m, IEnumerable<Double> p)
        {
            if (Cloner.ReportIfNull(m, StringTable.Text010(), StringTable.WeightedTarget()) || Cloner.ReportIfNull(p, StringTable.Text010(), StringTable.WeightedTarget()))
                return null;
            else if (m.Count() != p.Count())
            {
                Logger.ExceptionLog(StringTable.WeightedCountMismatch());
                return null;
            }
            else if (Math.Abs(1 - p.Sum()) > 1e-06)
            {
                // Multiplying by the reciprocal of the sum rescales the weights to sum to 1: for p
                // = {2, 2} the sum is 4, δ is 0.25 and the weights become {0.5, 0.5}.
                Double δ = 1 / p.Sum();
                return new NodeSet(m, p.Select(x => x * δ));
            }
            else return new NodeSet(m, p);
        }
        public static NodeSet ToWeighted(Node p)
        {
            return (NodeSet)p;
        }
        public static NodeSet ToWeighted(Element2 m)
        {
            if (m == null)
            {
                Logger.ExceptionLog(StringTable.ElementNullForWeighted());
                return null;
            }
            else
            {
                // The element is wrapped in a new Node named after it whose only link is that
                // element, then the Node-to-NodeSet cast is reused.
                Node p = new Node() { Description = m.Name, Links = new List<Element2>() { m } };
                return (NodeSet)p;
            }
        }
        public static NodeSet ToWeighted(Series c)
        {
            if (c == null)
            {
                Logger.ExceptionLog(StringTable.SourceNullForWeighted());
                return null;
            }
            else if (c.Values == null || c.Points == null)
            {
                Logger.ExceptionLog(StringTable.SeriesUnpopulated());
                return null;
            }
            else
            {
                // Normalises by the sum with no tolerance check, so values {1, 3} become weights
                // {0.25, 0.75}, paired with the points in order.
                Double S = c.Values.Sum();
                return new NodeSet(c.Points, c.Values.Select(x => x / S));
            }
        }
        public static NodeSet ToWeighted(Graph3 c)
        {
            if (c == null)
            {
                Logger.ExceptionLog(StringTable.SourceNullForWeighted());
                return null;
            }
            else if (c.Nodes == null)
            {
                Logger.ExceptionLog(StringTable.GraphUnpopulated());
                return null;
            }
            else
            {
                // Each sample's LowerBound serves as its raw weight and its Anchor as the element;
                // bounds {1, 3} give weights {0.25, 0.75}.
                Double S = c.Nodes.Sum(x => x.LowerBound);
                return new NodeSet(c.Nodes.Select(x => x.Anchor), c.Nodes.Select(x => x.LowerBound / S));
            }
        }
        /// <summary>
        /// Unlike ToWeighted, keeps the values as given once the null and count checks pass, so
        /// they need not sum to 1.
        /// </summary>
        public static Series ToWeightings(IEnumerable<Node> m, IEnumerable<Double> p)
        {
            if (Cloner.ReportIfNull(m, StringTable.Text010(), StringTable.WeightingsTarget()) || Cloner.ReportIfNull(p, StringTable.Text010(), StringTable.WeightingsTarget()))
                return null;
            else if (m.Count() != p.Count())
            {
                Logger.ExceptionLog(StringTable.WeightingsCountMismatch());
                return null;
            }
            else return new Series(m, p);
        }
        /// <summary>
        /// Multiplies every weight by scale: weights {0.25, 0.75} with scale 100 give values {25,
        /// 75}.
        /// </summary>
        public static Series ToWeightings(this NodeSet c, double scale)
        {
            if (c == null)
            {
                Logger.ExceptionLog(StringTable.NodeSetNullForWeightings());
                return null;
            }
            else if (c.Weights == null || c.Elements == null)
            {
                Logger.ExceptionLog(StringTable.NodeSetUnpopulated());
                return null;
            }
            else return new Series(c.Elements, c.Weights.Select(x => x * scale));
        }
        /// <summary>
        /// Pairs each sample's Anchor with its raw LowerBound, without the normalising that
        /// ToWeighted(Graph3) applies.
        /// </summary>
        public static Series ToWeightings(Graph3 c)
        {
            if (c == null)
            {
                Logger.ExceptionLog(StringTable.GraphNullForWeightings());
                return null;
            }
            else return new Series(c.Nodes.Select(x => x.Anchor), c.Nodes.Select(x => x.LowerBound));
        }
    }
}
