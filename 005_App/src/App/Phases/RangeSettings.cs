/*
 * Holds one read-only record of five numeric settings and a fixed list of curves. Each is set once
 * by the constructor and read back through its properties or through IPhaseSource.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core;
using Geometry;
using PropertyTags;

namespace App.Phases
{
	public class RangeSettings : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2
	{
		/// <summary>
		/// Same default code as GainSettings and ExtendedSettings.
		/// </summary>
		public virtual PhaseCode Kind { get; } = PhaseCode.Value1;

		[Exposed]
		public virtual double FirstValue { get; }

		[Exposed]
		public virtual double SecondValue { get; }

		[Exposed]
		public virtual double ThirdValue { get; }

		[Exposed]
		public virtual double FourthValue { get; }

		[Exposed]
		public virtual double FifthValue { get; }

		public virtual ReadOnlyCollection<Curve2> Samples { get; }
		// IPhaseSource names the record's code and curves Code and Elements.
		PhaseCode IPhaseSource.Code => Kind;
		ReadOnlyCollection<Curve2> IPhaseSource.Elements => Samples;

		public RangeSettings(double firstValue, double secondValue, double thirdValue, double fourthValue, double fifthValue, IEnumerable<Curve2> samples)
		{
			FirstValue = firstValue;
			SecondValue = secondValue;
			ThirdValue = thirdValue;
			FourthValue = fourthValue;
			FifthValue = fifthValue;
			// Because samples is enumerated here, a lazy sequence runs exactly once, during
			// construction.
			Samples = new ReadOnlyCollection<Curve2>(samples.ToList());
		}
	}
}
