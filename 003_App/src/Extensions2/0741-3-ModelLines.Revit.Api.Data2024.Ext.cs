/*
 * Turns node graphs and list-bearing records into connection lists and text. ToEdgeList and
 * ExportToText read a NodeCollection's NodeMap and Items: the first builds tagged text for each
 * node and then each connection and parses it into EntityRecord objects, and the second writes a
 * text listing of weighted edges. The ToConnections overloads build WeightedNode connections in
 * three ways: from id lists tied to a parent Guid, from every IListBase member of an IResettable
 * through ExpandByGuid, or from an INodeContainer whose start, itself and end become a small
 * parent graph. The methods that check for null log the error and return an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Diagnostics2;

namespace Extensions2
{
    public static class GraphExtensions
    {
        /// <summary>
        /// Output order is fixed: all node records come first, then one record per connection. The
        /// result of ParseTaggedText is cast to EntityRecord, so a parse that returns another type
        /// throws InvalidCastException.
        /// </summary>
        public static List<App.Core.EntityRecord> ToEdgeList(this Nodes.NodeCollection a)
        {
            if (a == null) { Logger.LogError(Contouring.Text.StringTable.NullGraphMessage()); return new List<App.Core.EntityRecord>(); };
            List<App.Core.EntityRecord> b = new List<App.Core.EntityRecord>();
            // ToList takes a snapshot of the node values before the loop starts.
            foreach (App.Core.IResettable nsv in a.NodeMap.Values.ToList())
            {
                string stringstr = Contouring.Text.StringTable.NodeTextPrefix() + nsv.Name + Contouring.Text.StringTable.FieldClose();
                stringstr += Contouring.Text.StringTable.NodeTextSuffix();
                b.Add((App.Core.EntityRecord)BsonCodec.BsonExtensions.ParseTaggedText(stringstr));
            }
            foreach (Nodes.Connection fgu in a.Items)
            {
                // Source and target names are looked up through NodeMap by id, so every
                // connection's SourceId and TargetId must be keys in it.
                string ewji = Contouring.Text.StringTable.EdgeTextPrefix() + a.NodeMap[fgu.SourceId].Name + Contouring.Text.StringTable.FieldClose();
                ewji = ewji + Contouring.Text.StringTable.EdgeTargetPrefix() + a.NodeMap[fgu.TargetId].Name + Contouring.Text.StringTable.FieldClose();
                ewji = ewji + Contouring.Text.StringTable.EdgeWeightPrefix() + fgu.Weight.ToString() + Contouring.Text.StringTable.FieldClose();
                ewji += Contouring.Text.StringTable.EdgeTextSuffix();
                b.Add((App.Core.EntityRecord)BsonCodec.BsonExtensions.ParseTaggedText(ewji));
            }
            return b;
        }
        /// <summary>
        /// b and c are only placed into the title line around the size prefix. Edges with weight
        /// exactly 0.0 are left out, and nodes are written only as edge endpoints.
        /// </summary>
        public static string ExportToText(this Nodes.NodeCollection a, string b = "box", int c = 12)
        {
            if (a == null) { Logger.LogError(Contouring.Text.StringTable.NullExportMessage()); return Contouring.Text.StringTable.GetString1(); }

            string 下划线加数字匹配正则字符串 = Contouring.Text.StringTable.NameSuffixPattern();

            string squareBracketStr = Contouring.Text.StringTable.Text495();

            Regex pattern下划线加数字 = new Regex(下划线加数字匹配正则字符串);
            StringBuilder sb = new StringBuilder();
            sb.Append(Contouring.Text.StringTable.ExportHeader());
            sb.Append(Contouring.Text.StringTable.ExportTitlePrefix() + b + Contouring.Text.StringTable.ExportSizePrefix() + c.ToString() + Contouring.Text.StringTable.ExportTitleSuffix());

            foreach (Nodes.Connection data in a.Items)
            {
                if (data.Weight != 0.0)
                {
                    // Each endpoint name goes through two replacements: first the name-suffix
                    // regex is replaced with squareBracketStr, then matches of the cleanup pattern
                    // are replaced with the string table's value.
                    string member = System.Text.RegularExpressions.Regex.Replace(pattern下划线加数字.Replace(a.NodeMap[data.SourceId].Name, squareBracketStr), Contouring.Text.StringTable.CleanupPattern(), Contouring.Text.StringTable.GetString1());
                    string contains = System.Text.RegularExpressions.Regex.Replace(pattern下划线加数字.Replace(a.NodeMap[data.TargetId].Name, squareBracketStr), Contouring.Text.StringTable.CleanupPattern(), Contouring.Text.StringTable.GetString1());
                    sb.Append(string.Format(Contouring.Text.StringTable.EdgeFormat(), member, contains));
                    // Math.Round without a mode rounds midpoints to even, so a weight of 0.125
                    // prints as 0.12.
                    sb.Append(string.Format(Contouring.Text.StringTable.WeightFormat(), System.Math.Round(data.Weight, 2)));
                }
            }
            sb.Append(Contouring.Text.StringTable.GetString171());
            // The text goes to the console and is also returned. Both calls to ToString produce
            // the same content.
            Console.WriteLine(sb.ToString());
            return sb.ToString();
        }
        /// <summary>
        /// Casting to dynamic makes overload resolution happen at run time on the object's actual
        /// type. IdListSet and ItemListSet go to their own overloads, and anything else falls to
        /// the private IListBase overload, which returns an empty list.
        /// </summary>
        public static List<Nodes.Connection> ExpandByGuid(this Records2.IListBase a, Guid b)
        {
            return ToConnections((dynamic)a, b);
        }
        /// <summary>
        /// Makes one connection per id, with the id as Id3 and the Guid as ParentId. Targets beyond
        /// Ids.Count are ignored.
        /// </summary>
        public static List<Nodes.Connection> ToConnections(this Records2.IdListSet a, Guid b)
        {
            if (a == null) { Logger.LogError(Contouring.Text.StringTable.NullListMessage()); return new List<Nodes.Connection>(); };
            List<Nodes.Connection> c = new List<Nodes.Connection>();
            for (int d = 0; d < a.Ids.Count; d++)
            {
                Geometry.Model.Curve3 e = null;
                // Any id past the last target stays with a null Target.
                if (d < a.Targets.Count)
                {
                    e = a.Targets[d];
                }
                c.Add(new Nodes.WeightedNode
                {
                    Id3 = a.Ids[d],
                    ParentId = b,
                    Target = e
                } as Nodes.Connection);
            }
            return c;
        }
        /// <summary>
        /// The roles are reversed compared with the IdListSet overload: the Guid becomes Id3 and
        /// each key becomes ParentId. Elements past the key count are ignored, and keys past the
        /// element count get a null Target.
        /// </summary>
        public static List<Nodes.Connection> ToConnections(this Records2.ItemListSet a, Guid b)
        {
            if (a == null) { Logger.LogError(Contouring.Text.StringTable.NullListMessage()); return new List<Nodes.Connection>(); };
            List<Nodes.Connection> c = new List<Nodes.Connection>();
            for (int d = 0; d < a.Keys.Count; d++)
            {
                Geometry.Model.Curve3 e = null;
                if (d < a.Elements.Count)
                {
                    e = a.Elements[d];
                }
                c.Add(new Nodes.WeightedNode
                {
                    Id3 = b,
                    ParentId = a.Keys[d],
                    Target = e
                } as Nodes.Connection);
            }
            return c;
        }
        public static List<Nodes.Connection> ToConnections(this App.Core.IResettable a)
        {
            if (a == null) { Logger.LogError(Contouring.Text.StringTable.NullNodeMessage()); return new List<Nodes.Connection>(); };
            List<Nodes.Connection> b = new List<Nodes.Connection>();
            // Expands every IListBase member found by Cloner.CollectMembers using this object's Id
            // and concatenates the results in the order the members are returned.
            foreach (Records2.IListBase uvw in Cloner.CollectMembers(a, typeof(Records2.IListBase)))
                b.AddRange(uvw.ExpandByGuid(a.Id));
            return b;
        }
        public static List<Nodes.Connection> ToConnections<A>(this Contouring.Sampling.INodeContainer<A> a, Nodes.BranchMode b = Nodes.BranchMode.Forward) where A : Contouring.Sampling.IIndexed
        {
            List<Nodes.Connection> c = new List<Nodes.Connection>();
            // With one argument this binds to the single-parameter overload below, because C#
            // prefers the candidate that needs no default arguments. So this is not a recursive
            // call.
            Nodes.Connection d = ToConnections<A>(a);
            switch (b)
            {
                case Nodes.BranchMode.Forward:
                    c.Add(d);
                    break;
                case Nodes.BranchMode.Reverse:
                    c.Add(NetworkExtensions.PassThroughBranch(d));
                    break;
                case Nodes.BranchMode.Both:
                    c.Add(d);
                    // The copy is deep-cloned before CopyBranch, so the two entries in Both mode
                    // are separate objects. An enum value not handled in the switch returns an
                    // empty list.
                    c.Add(NetworkExtensions.CopyBranch(Cloner.DeepClone<Nodes.Connection>(d)));
                    break;
            }
            return c;
        }
        public static Nodes.Connection ToConnections<A>(this Contouring.Sampling.INodeContainer<A> a) where A : Contouring.Sampling.IIndexed
        {
            // The returned connection runs from Start to End, and its Target is the container's
            // extracted shape cast to Curve3.
            Nodes.WeightedNode fgt = new Nodes.WeightedNode
            {
                Id3 = a.Start.Id,
                ParentId = a.End.Id,
                Target = (Geometry.Model.Curve3)Cloner.ExtractShape(a)
            };
            // The parent graph puts the container itself between its endpoints: NodeMap holds
            // Start, End and the container, and Items holds Start to container and container to
            // End.
            Nodes.NodeCollection bvc = new Nodes.NodeCollection();
            bvc.NodeMap.Add(a.Start.Id, (App.Core.IResettable)a.Start);
            bvc.NodeMap.Add(a.End.Id, (App.Core.IResettable)a.End);
            bvc.NodeMap.Add(a.Id, (App.Core.IResettable)a);
            bvc.Items.Add(new Nodes.WeightedNode
            {
                Id3 = a.Start.Id,
                ParentId = a.Id
            } as Nodes.Connection);
            bvc.Items.Add(new Nodes.WeightedNode
            {
                Id3 = a.Id,
                ParentId = a.End.Id
            } as Nodes.Connection);
            fgt.Parent = bvc;
            return fgt;
        }
        /// <summary>
        /// Fallback chosen by ExpandByGuid's dynamic call for list types with no specific overload.
        /// </summary>
        private static List<Nodes.Connection> ToConnections(this Records2.IListBase a, Guid b) => new List<Nodes.Connection>();
    }
}
