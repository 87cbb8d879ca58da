/*
 * Holds one read-only record of seven numeric settings and a fixed list of curves, built once by
 * the constructor. Its Kind is the only one of these records set to PhaseCode.Value3.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core;
using Geometry;
using PropertyTags;

namespace App.Phases
{
	public class FilterSettings : RecordBase, IPhaseSource, IProperties, IDescribable, IDescribed2
	{
		/// <summary>
		/// The property is get-only with an initializer and the constructor never sets it. Every
		/// instance therefore reports Value3 unless a subclass overrides it.
		/// </summary>
		public virtual PhaseCode Kind { get; } = PhaseCode.Value3;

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

		public virtual ReadOnlyCollection<Curve2> Samples { get; }
		// IPhaseSource names the record's code and curves Code and Elements.
		PhaseCode IPhaseSource.Code => Kind;
		ReadOnlyCollection<Curve2> IPhaseSource.Elements => Samples;

		public FilterSettings(double firstValue, double secondValue, double thirdValue, double fourthValue, double fifthValue, double sixthValue, double seventhValue, IEnumerable<Curve2> samples)
		{
			FirstValue = firstValue;
			SecondValue = secondValue;
			ThirdValue = thirdValue;
			FourthValue = fourthValue;
			FifthValue = fifthValue;
			SixthValue = sixthValue;
			SeventhValue = seventhValue;
			// Because the curves go through ToList, an empty sequence gives an empty Samples
			// rather than null.
			Samples = new ReadOnlyCollection<Curve2>(samples.ToList());
		}
	}
}
