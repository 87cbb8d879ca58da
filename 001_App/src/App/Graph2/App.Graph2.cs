/*
 * Converts a Series into a Graph3 of Sample records by index, and defines Node, with a weight that
 * starts as NaN and a list of links, and NodeSet, which snapshots a sequence of nodes and a
 * parallel sequence of weights.
 */
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using App.Contracts3;
using App.Settings2;
using Conversion;
using System.Diagnostics;

#pragma warning disable 1591

namespace App.Graph2 {
	public class Graph3 : EntityBase {
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		List<Sample> nodes = new List<Sample>();
		
		public virtual List<Sample> Nodes {
			get {
				return this.nodes;
			}
			set {
				this.nodes = value;
			}
		}
		
		/// <summary>
		/// Returns null for null. Values needs at least as many entries as Points. For example, a
		/// value of 2 with a point Weight of 3 gives LowerBound 2 and UpperBound 6, and a NaN
		/// Weight gives a NaN UpperBound.
		/// </summary>
		public static explicit operator Graph3(Series a) {
			if (a == null) return null;
			List<Sample> c = new List<Sample>();
			for (int i = 0; i < a.Points.Count; i++) {
				var ci = a.Points[i];
				double cm = a.Values[i];
				c.Add(
					new Sample() {
						Anchor = ci,
						LowerBound = cm,
						UpperBound = cm * ci.Weight
					}
				);
			}
			// Attributes2 and Labels get new containers, so later edits to the Series' dictionary
			// or set do not show up here.
			return new Graph3() {
				Nodes = c,
				Attributes2 = new Dictionary<string,object>(a.Attributes2),
				Description = a.Description,
				Labels = new HashSet<string>(a.Labels),
				Collection = new TypeKeyedCollection(a.Collection)
			};
		}
	}
	
	public partial class Node : EntityBase, ConversionInput, IEntity, IRecord {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		double weight = double.NaN;
		
		[GroupEntry]
		public virtual double Weight {
			get {
				return this.weight;
			}
			set {
				this.weight = value;
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		List<Element2> links = new List<Element2>();
		
		public virtual List<Element2> Links {
			get {
				return this.links;
			}
			set {
				this.links = value;
			}
		}
	}
	
	public class NodeSet : EntityBase, ConversionInput, IEntity, IRecord, IDescribed {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly IReadOnlyList<Node> elements = new List<Node>();
		
		public virtual IReadOnlyList<Node> Elements {
			get {
				return this.elements;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly IReadOnlyList<double> weights = new List<double>();
		
		[SettingProfile25()]
		public virtual IReadOnlyList<double> Weights {
			get {
				return this.weights;
			}
		}
		
		/// <summary>
		/// A null argument leaves the matching list null. Otherwise the input is copied with
		/// ToList, so later changes to the source do not reach this set. The node and weight counts
		/// are not checked against each other.
		/// </summary>
		public NodeSet(IEnumerable<Node> a, IEnumerable<double> b) {
			this.elements = a == null ? null : a.ToList();
			this.weights = b == null ? null : b.ToList();
		}
		
		/// <summary>
		/// Wraps one node with weight 1. A null node still yields a one-element set.
		/// </summary>
		public static explicit operator NodeSet(Node a) {
			return new NodeSet(new List<Node>() { a }, new double[] { 1 });
		}
	}
}
