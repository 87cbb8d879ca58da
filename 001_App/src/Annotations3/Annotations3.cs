/*
 * Defines two record types, MetricSet and MetricSetAlt, that each hold a description string, four
 * Vector3 values and a run of doubles, and add no logic beyond storing and returning them. Every
 * public property is a virtual get/set pair over one private field, so the value written is
 * exactly the value read back; nothing is validated, clamped or converted, and NaN, infinities and
 * negatives are kept as given. Each backing field is marked DebuggerBrowsable Never, so debugger
 * windows show the properties without a duplicate field beside each one. Both types share the same
 * base class and interface list and tag their properties with the same attribute types in the same
 * order. The difference is that MetricSetAlt has two fewer SignedQuadAttribute doubles, which
 * shifts its later numbering by two.
 */
using System.Diagnostics;
using App.Contracts3;
using App.Graph2;
using App.Settings2;
using Geometry;
using Element2 = App.Graph2.Element2;

namespace Annotations3
{
	public partial class MetricSet : EntityBase, IAnalysisWeighted, IAnalysisCore, IAnalysisBase, Attribute2, IRecord, Element2, IEntity, Presentation.IDescribed, IStrength
	{
		/// <summary>
		/// Has no initializer, so it holds null unless something assigns Description.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string description;

		/// <summary>
		/// The doubles start at the language default of 0.0, so a reader cannot tell an unset
		/// metric from one explicitly set to zero.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric01;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric02;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric03;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 flag01;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 flag02;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 flag03;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 flag04;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric04;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric05;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric06;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric07;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric08;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric09;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric10;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric11;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric12;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric13;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric14;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric15;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric16;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric17;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric18;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric19;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric20;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric21;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric22;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric23;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric24;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric25;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric26;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric27;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric28;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric29;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double metric30;

		/// <summary>
		/// Overrides the base Description with a plain field-backed pair. Any logic in the base
		/// property is replaced rather than extended, because base.Description is never called.
		/// </summary>
		public override string Description
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// Metric01 and Metric02 are the only members of this type tagged GroupEntry. Keep that
		/// pair together if properties are renamed or reordered, because AltMetric01 and
		/// AltMetric02 are tagged the same way.
		/// </summary>
		[GroupEntry]
		public virtual double Metric01
		{
			get { return metric01; }
			set { metric01 = value; }
		}

		[GroupEntry]
		public virtual double Metric02
		{
			get { return metric02; }
			set { metric02 = value; }
		}

		/// <summary>
		/// SettingProfile25 appears on exactly two members here: this double and the Vector3
		/// Flag03.
		/// </summary>
		[SettingProfile25]
		public virtual double Metric03
		{
			get { return metric03; }
			set { metric03 = value; }
		}

		/// <summary>
		/// Flag01 is the one Vector3 tagged SignedQuadAttribute. That attribute groups it with
		/// Metric04 through Metric11 rather than with the other flags.
		/// </summary>
		[SignedQuadAttribute]
		public virtual Vector3 Flag01
		{
			get { return flag01; }
			set { flag01 = value; }
		}

		/// <summary>
		/// Flag02 shares SettingProfile28 with Metric12 through Metric17.
		/// </summary>
		[SettingProfile28]
		public virtual Vector3 Flag02
		{
			get { return flag02; }
			set { flag02 = value; }
		}

		[SettingProfile25]
		public virtual Vector3 Flag03
		{
			get { return flag03; }
			set { flag03 = value; }
		}

		/// <summary>
		/// Flag04 is the only member of this type carrying SettingProfile34.
		/// </summary>
		[SettingProfile34]
		public virtual Vector3 Flag04
		{
			get { return flag04; }
			set { flag04 = value; }
		}

		/// <summary>
		/// Metric04 through Metric11 form a run of eight SignedQuadAttribute doubles. The setters
		/// perform no sign or range check, so any value the caller passes is stored.
		/// </summary>
		[SignedQuadAttribute]
		public virtual double Metric04
		{
			get { return metric04; }
			set { metric04 = value; }
		}

		[SignedQuadAttribute]
		public virtual double Metric05
		{
			get { return metric05; }
			set { metric05 = value; }
		}

		[SignedQuadAttribute]
		public virtual double Metric06
		{
			get { return metric06; }
			set { metric06 = value; }
		}

		[SignedQuadAttribute]
		public virtual double Metric07
		{
			get { return metric07; }
			set { metric07 = value; }
		}

		[SignedQuadAttribute]
		public virtual double Metric08
		{
			get { return metric08; }
			set { metric08 = value; }
		}

		[SignedQuadAttribute]
		public virtual double Metric09
		{
			get { return metric09; }
			set { metric09 = value; }
		}

		[SignedQuadAttribute]
		public virtual double Metric10
		{
			get { return metric10; }
			set { metric10 = value; }
		}

		[SignedQuadAttribute]
		public virtual double Metric11
		{
			get { return metric11; }
			set { metric11 = value; }
		}

		/// <summary>
		/// Metric12 through Metric17 are the six doubles tagged SettingProfile28. In MetricSetAlt
		/// the same six-slot run is AltMetric10 through AltMetric15.
		/// </summary>
		[SettingProfile28]
		public virtual double Metric12
		{
			get { return metric12; }
			set { metric12 = value; }
		}

		[SettingProfile28]
		public virtual double Metric13
		{
			get { return metric13; }
			set { metric13 = value; }
		}

		[SettingProfile28]
		public virtual double Metric14
		{
			get { return metric14; }
			set { metric14 = value; }
		}

		[SettingProfile28]
		public virtual double Metric15
		{
			get { return metric15; }
			set { metric15 = value; }
		}

		[SettingProfile28]
		public virtual double Metric16
		{
			get { return metric16; }
			set { metric16 = value; }
		}

		[SettingProfile28]
		public virtual double Metric17
		{
			get { return metric17; }
			set { metric17 = value; }
		}

		/// <summary>
		/// SettingProfile32 covers Metric18 through Metric30 except Metric21, which makes twelve
		/// properties: three before the gap and nine after it.
		/// </summary>
		[SettingProfile32]
		public virtual double Metric18
		{
			get { return metric18; }
			set { metric18 = value; }
		}

		[SettingProfile32]
		public virtual double Metric19
		{
			get { return metric19; }
			set { metric19 = value; }
		}

		[SettingProfile32]
		public virtual double Metric20
		{
			get { return metric20; }
			set { metric20 = value; }
		}

		/// <summary>
		/// Metric21 is the only property in this type with no attribute, so selecting members by
		/// any of these attributes passes over it. Adding an attribute here changes that result.
		/// </summary>
		public virtual double Metric21
		{
			get { return metric21; }
			set { metric21 = value; }
		}

		[SettingProfile32]
		public virtual double Metric22
		{
			get { return metric22; }
			set { metric22 = value; }
		}

		[SettingProfile32]
		public virtual double Metric23
		{
			get { return metric23; }
			set { metric23 = value; }
		}

		[SettingProfile32]
		public virtual double Metric24
		{
			get { return metric24; }
			set { metric24 = value; }
		}

		[SettingProfile32]
		public virtual double Metric25
		{
			get { return metric25; }
			set { metric25 = value; }
		}

		[SettingProfile32]
		public virtual double Metric26
		{
			get { return metric26; }
			set { metric26 = value; }
		}

		[SettingProfile32]
		public virtual double Metric27
		{
			get { return metric27; }
			set { metric27 = value; }
		}

		[SettingProfile32]
		public virtual double Metric28
		{
			get { return metric28; }
			set { metric28 = value; }
		}

		[SettingProfile32]
		public virtual double Metric29
		{
			get { return metric29; }
			set { metric29 = value; }
		}

		/// <summary>
		/// As with every setter in this type, assigning Metric30 touches no other field and raises
		/// no notification, so values can be set in any order without affecting each other.
		/// </summary>
		[SettingProfile32]
		public virtual double Metric30
		{
			get { return metric30; }
			set { metric30 = value; }
		}
	}

	public partial class MetricSetAlt : EntityBase, IAnalysisWeighted, IAnalysisCore, IAnalysisBase, Attribute2, IRecord, Element2, IEntity, Presentation.IDescribed, IStrength
	{
		/// <summary>
		/// This backing field is separate from MetricSet's. The two types share a base class and
		/// interfaces but no state, so setting a value on one never changes the other.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string description;

		/// <summary>
		/// MetricSetAlt keeps 28 doubles against MetricSet's 30. Its fields follow the same layout:
		/// description, three doubles, four Vector3 values, then the remaining doubles.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric01;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric02;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric03;

		/// <summary>
		/// The Vector3 fields hold the language default for their type until assigned. No property
		/// here substitutes another value for an unset one.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 altFlag01;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 altFlag02;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 altFlag03;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Vector3 altFlag04;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric04;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric05;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric06;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric07;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric08;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric09;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric10;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric11;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric12;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric13;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric14;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric15;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric16;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric17;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric18;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric19;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric20;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric21;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric22;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric23;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric24;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric25;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric26;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric27;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double altMetric28;

		/// <summary>
		/// This is the same plain override as MetricSet.Description, and the base implementation is
		/// likewise bypassed.
		/// </summary>
		public override string Description
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// AltMetric01 and AltMetric02 carry GroupEntry, matching Metric01 and Metric02 slot for
		/// slot.
		/// </summary>
		[GroupEntry]
		public virtual double AltMetric01
		{
			get { return altMetric01; }
			set { altMetric01 = value; }
		}

		[GroupEntry]
		public virtual double AltMetric02
		{
			get { return altMetric02; }
			set { altMetric02 = value; }
		}

		[SettingProfile25]
		public virtual double AltMetric03
		{
			get { return altMetric03; }
			set { altMetric03 = value; }
		}

		/// <summary>
		/// The four AltFlag properties carry the same attributes in the same order as Flag01 to
		/// Flag04: SignedQuadAttribute, SettingProfile28, SettingProfile25, then SettingProfile34.
		/// </summary>
		[SignedQuadAttribute]
		public virtual Vector3 AltFlag01
		{
			get { return altFlag01; }
			set { altFlag01 = value; }
		}

		[SettingProfile28]
		public virtual Vector3 AltFlag02
		{
			get { return altFlag02; }
			set { altFlag02 = value; }
		}

		[SettingProfile25]
		public virtual Vector3 AltFlag03
		{
			get { return altFlag03; }
			set { altFlag03 = value; }
		}

		[SettingProfile34]
		public virtual Vector3 AltFlag04
		{
			get { return altFlag04; }
			set { altFlag04 = value; }
		}

		/// <summary>
		/// Only six SignedQuadAttribute doubles follow, AltMetric04 to AltMetric09, against eight
		/// in MetricSet. This is where the numbering of the two types starts to drift apart by two.
		/// </summary>
		[SignedQuadAttribute]
		public virtual double AltMetric04
		{
			get { return altMetric04; }
			set { altMetric04 = value; }
		}

		[SignedQuadAttribute]
		public virtual double AltMetric05
		{
			get { return altMetric05; }
			set { altMetric05 = value; }
		}

		[SignedQuadAttribute]
		public virtual double AltMetric06
		{
			get { return altMetric06; }
			set { altMetric06 = value; }
		}

		[SignedQuadAttribute]
		public virtual double AltMetric07
		{
			get { return altMetric07; }
			set { altMetric07 = value; }
		}

		[SignedQuadAttribute]
		public virtual double AltMetric08
		{
			get { return altMetric08; }
			set { altMetric08 = value; }
		}

		[SignedQuadAttribute]
		public virtual double AltMetric09
		{
			get { return altMetric09; }
			set { altMetric09 = value; }
		}

		/// <summary>
		/// Example of the offset: Metric12 in MetricSet and AltMetric10 here are each the first
		/// SettingProfile28 double. From this run onward, mapping MetricSet to MetricSetAlt means
		/// subtracting two, so Metric17 corresponds to AltMetric15.
		/// </summary>
		[SettingProfile28]
		public virtual double AltMetric10
		{
			get { return altMetric10; }
			set { altMetric10 = value; }
		}

		[SettingProfile28]
		public virtual double AltMetric11
		{
			get { return altMetric11; }
			set { altMetric11 = value; }
		}

		[SettingProfile28]
		public virtual double AltMetric12
		{
			get { return altMetric12; }
			set { altMetric12 = value; }
		}

		[SettingProfile28]
		public virtual double AltMetric13
		{
			get { return altMetric13; }
			set { altMetric13 = value; }
		}

		[SettingProfile28]
		public virtual double AltMetric14
		{
			get { return altMetric14; }
			set { altMetric14 = value; }
		}

		[SettingProfile28]
		public virtual double AltMetric15
		{
			get { return altMetric15; }
			set { altMetric15 = value; }
		}

		/// <summary>
		/// AltMetric16 through AltMetric28, except AltMetric19, carry SettingProfile32. That makes
		/// twelve properties, the same count as in MetricSet.
		/// </summary>
		[SettingProfile32]
		public virtual double AltMetric16
		{
			get { return altMetric16; }
			set { altMetric16 = value; }
		}

		[SettingProfile32]
		public virtual double AltMetric17
		{
			get { return altMetric17; }
			set { altMetric17 = value; }
		}

		[SettingProfile32]
		public virtual double AltMetric18
		{
			get { return altMetric18; }
			set { altMetric18 = value; }
		}

		/// <summary>
		/// AltMetric19 has no attribute, mirroring Metric21 (21 minus 2 gives 19), so the two
		/// untagged slots stay aligned under the offset.
		/// </summary>
		public virtual double AltMetric19
		{
			get { return altMetric19; }
			set { altMetric19 = value; }
		}

		[SettingProfile32]
		public virtual double AltMetric20
		{
			get { return altMetric20; }
			set { altMetric20 = value; }
		}

		[SettingProfile32]
		public virtual double AltMetric21
		{
			get { return altMetric21; }
			set { altMetric21 = value; }
		}

		[SettingProfile32]
		public virtual double AltMetric22
		{
			get { return altMetric22; }
			set { altMetric22 = value; }
		}

		[SettingProfile32]
		public virtual double AltMetric23
		{
			get { return altMetric23; }
			set { altMetric23 = value; }
		}

		[SettingProfile32]
		public virtual double AltMetric24
		{
			get { return altMetric24; }
			set { altMetric24 = value; }
		}

		[SettingProfile32]
		public virtual double AltMetric25
		{
			get { return altMetric25; }
			set { altMetric25 = value; }
		}

		[SettingProfile32]
		public virtual double AltMetric26
		{
			get { return altMetric26; }
			set { altMetric26 = value; }
		}

		[SettingProfile32]
		public virtual double AltMetric27
		{
			get { return altMetric27; }
			set { altMetric27 = value; }
		}

		/// <summary>
		/// Like every setter in both types, this one writes a single field only, so no call order
		/// is required when populating an instance.
		/// </summary>
		[SettingProfile32]
		public virtual double AltMetric28
		{
			get { return altMetric28; }
			set { altMetric28 = value; }
		}
	}
}
