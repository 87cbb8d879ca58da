/*
 * Holds one read-only record of six numeric settings and a fixed list of curves, all set once by
 * the constructor. It has the same six values as BandSettings but no flags and a different default
 * code.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core;
using Geometry;
using PropertyTags;

namespace App.Phases
{
	public class GainSettings : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2
	{
		/// <summary>
		/// Shares PhaseCode.Value1 with ExtendedSettings and RangeSettings.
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

		[Exposed]
		public virtual double SixthValue { get; }

		public virtual ReadOnlyCollection<Curve2> Samples { get; }
		// IPhaseSource names the record's code and curves Code and Elements.
		PhaseCode IPhaseSource.Code => Kind;
		ReadOnlyCollection<Curve2> IPhaseSource.Elements => Samples;

		public GainSettings(double firstValue, double secondValue, double thirdValue, double fourthValue, double fifthValue, double sixthValue, IEnumerable<Curve2> samples)
		{
			FirstValue = firstValue;
			SecondValue = secondValue;
			ThirdValue = thirdValue;
			FourthValue = fourthValue;
			FifthValue = fifthValue;
			SixthValue = sixthValue;
			// Samples is a snapshot taken at construction. The caller's sequence can change
			// afterwards without affecting it.
			Samples = new ReadOnlyCollection<Curve2>(samples.ToList());
		}
	}
}
