/*
 * Carries only a fixed list of curves with default phase code Value9 and no numeric settings,
 * which makes it the plainest of these records.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core;
using Geometry;

namespace App.Phases
{
	public class SampleList : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2
	{
		public virtual PhaseCode Kind { get; } = PhaseCode.Value9;

		public virtual ReadOnlyCollection<Curve2> Samples { get; }

		// IPhaseSource names the record's code and samples Code and Elements.
		PhaseCode IPhaseSource.Code => Kind;
		ReadOnlyCollection<Curve2> IPhaseSource.Elements => Samples;

		public SampleList(IEnumerable<Curve2> samples)
		{
			// Samples is a copy of samples, taken once.
			Samples = new ReadOnlyCollection<Curve2>(samples.ToList());
		}
	}
}
