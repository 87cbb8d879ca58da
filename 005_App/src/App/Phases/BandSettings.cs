/*
 * Holds one record of six numeric settings, two flags and a fixed list of curves, all given once
 * to the constructor and read-only afterwards. The six values carry the Exposed tag, while the two
 * flags do not.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core;
using Geometry;
using PropertyTags;

namespace App.Phases
{
	public class BandSettings : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2
	{
		/// <summary>
		/// Kind is virtual, so a subclass override also changes what IPhaseSource.Code returns.
		/// </summary>
		public virtual PhaseCode Kind { get; } = PhaseCode.Value2;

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

		public virtual bool FirstFlag { get; }

		public virtual bool SecondFlag { get; }

		public virtual ReadOnlyCollection<Curve2> Samples { get; }
		// IPhaseSource names the record's code and curves Code and Elements.
		PhaseCode IPhaseSource.Code => Kind;
		ReadOnlyCollection<Curve2> IPhaseSource.Elements => Samples;

		public BandSettings(double firstValue, double secondValue, double thirdValue, double fourthValue, double fifthValue, double sixthValue, bool firstFlag, bool secondFlag, IEnumerable<Curve2> samples)
		{
			FirstValue = firstValue;
			SecondValue = secondValue;
			ThirdValue = thirdValue;
			FourthValue = fourthValue;
			FifthValue = fifthValue;
			SixthValue = sixthValue;
			FirstFlag = firstFlag;
			SecondFlag = secondFlag;
			// ToList enumerates samples once into a new list, so later changes to the source do
			// not reach Samples. A null samples argument throws ArgumentNullException.
			Samples = new ReadOnlyCollection<Curve2>(samples.ToList());
		}
	}
}
