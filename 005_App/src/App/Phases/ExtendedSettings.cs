/*
 * Holds one read-only record of nine numeric settings and a fixed list of curves, all set once by
 * the constructor. It has the most values of these settings records and carries no flags.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core;
using Geometry;
using PropertyTags;

namespace App.Phases
{
	public class ExtendedSettings : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2
	{
		/// <summary>
		/// PhaseCode.Value1 is also the default Kind of GainSettings and RangeSettings, so Code
		/// alone does not tell these three records apart.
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

		[Exposed]
		public virtual double SeventhValue { get; }

		[Exposed]
		public virtual double EighthValue { get; }

		[Exposed]
		public virtual double NinthValue { get; }

		public virtual ReadOnlyCollection<Curve2> Samples { get; }
		// IPhaseSource names the record's code and curves Code and Elements.
		PhaseCode IPhaseSource.Code => Kind;
		ReadOnlyCollection<Curve2> IPhaseSource.Elements => Samples;

		public ExtendedSettings(double firstValue, double secondValue, double thirdValue, double fourthValue, double fifthValue, double sixthValue, double seventhValue, double eighthValue, double ninthValue, IEnumerable<Curve2> samples)
		{
			FirstValue = firstValue;
			SecondValue = secondValue;
			ThirdValue = thirdValue;
			FourthValue = fourthValue;
			FifthValue = fifthValue;
			SixthValue = sixthValue;
			SeventhValue = seventhValue;
			EighthValue = eighthValue;
			NinthValue = ninthValue;
			// The curves are copied into a private list behind a read-only wrapper, so no curves
			// can be added to or removed from Samples.
			Samples = new ReadOnlyCollection<Curve2>(samples.ToList());
		}
	}
}
