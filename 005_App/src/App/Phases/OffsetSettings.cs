/*
 * Holds the smallest of these settings records: one numeric value and a fixed list of curves, set
 * once by the constructor. Its Kind defaults to Value7.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core;
using Geometry;
using PropertyTags;

namespace App.Phases
{
	public class OffsetSettings : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2
	{
		public virtual PhaseCode Kind { get; } = PhaseCode.Value7;

		[Exposed]
		public virtual double FirstValue { get; }

		public virtual ReadOnlyCollection<Curve2> Samples { get; }
		// IPhaseSource names the record's code and curves Code and Elements.
		PhaseCode IPhaseSource.Code => Kind;
		ReadOnlyCollection<Curve2> IPhaseSource.Elements => Samples;

		public OffsetSettings(double firstValue, IEnumerable<Curve2> samples)
		{
			FirstValue = firstValue;
			// A null samples argument makes ToList throw, so construction fails.
			Samples = new ReadOnlyCollection<Curve2>(samples.ToList());
		}
	}
}
