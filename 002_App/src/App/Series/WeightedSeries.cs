/*
 * A named list of weighted samples, each pairing a double with an ISeriesMember. Because this
 * class is itself an ISeriesMember, a series can hold other series as samples.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using Geometry.Metadata;
using ModelBases;
using RecordTypes;
namespace App.Series
{
	public class WeightedSeries : DataEntityBase, ISeriesMember, IDescribed, IIdentified
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _name;

		public override string Name { get => _name; set => _name = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<Tuple<double, ISeriesMember>> _samples = new List<Tuple<double, ISeriesMember>>();

		public virtual List<Tuple<double, ISeriesMember>> Samples { get => _samples; set => _samples = value; }

		/// <summary>
		/// A stored number only; this class never compares it with Samples.Count.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _capacity = 0;

		public virtual int Capacity { get => _capacity; set => _capacity = value; }
	}
}
