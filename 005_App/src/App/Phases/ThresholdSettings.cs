/*
 * Holds one read-only record of six numeric settings, one flag and a fixed list of curves, set
 * once by the constructor. It mirrors BandSettings with one flag fewer and its own default code,
 * Value5.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core;
using Geometry;
using PropertyTags;

namespace App.Phases
{
	public class ThresholdSettings : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2
	{
		public virtual PhaseCode Kind { get; } = PhaseCode.Value5;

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

		/// <summary>
		/// The flag has no setter, so it is fixed at construction like every other member.
		/// </summary>
		public virtual bool FirstFlag { get; }

		public virtual ReadOnlyCollection<Curve2> Samples { get; }
		// IPhaseSource names the record's code and curves Code and Elements.
		PhaseCode IPhaseSource.Code => Kind;
		ReadOnlyCollection<Curve2> IPhaseSource.Elements => Samples;

		public ThresholdSettings(double firstValue, double secondValue, double thirdValue, double fourthValue, double fifthValue, double sixthValue, bool firstFlag, IEnumerable<Curve2> samples)
		{
			FirstValue = firstValue;
			SecondValue = secondValue;
			ThirdValue = thirdValue;
			FourthValue = fourthValue;
			FifthValue = fifthValue;
			SixthValue = sixthValue;
			FirstFlag = firstFlag;
			// Samples holds its own list, so its length stays the same whatever the caller later
			// does to samples.
			Samples = new ReadOnlyCollection<Curve2>(samples.ToList());
		}
	}
}
