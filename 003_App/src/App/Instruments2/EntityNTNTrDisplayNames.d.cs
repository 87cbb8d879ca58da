/*
 * Declares measurement, segment and grouping entities. Reading and Sample implement
 * UnknownSection, which lets a Delivery's Lane hold them. Segment is a bare EntityBase that Group
 * collects in its Segments list. Tier, Estimate and Route follow the same record pattern as the
 * other entity types.
 */
using App.Core;
using App.Parameters;
using Annotations4;
using x1fdc9f931fe6afce;

namespace App.Instruments2
{
	public class Reading : EntityBase, UnknownSection, IResettable, IValued
	{
		[IndexLabelTag]
		public virtual double Peak { get; set; }
		[IndexLabelTag]
		public virtual double Average { get; set; }
	}
	public class Sample : EntityBase, UnknownSection, IResettable, IValued
	{
		[IndexLabelTag]
		public virtual double Minimum { get; set; }
		[IndexLabelTag]
		public virtual double Maximum { get; set; }
		[IndexLabelTag]
		public virtual double Median { get; set; }
	}
	/// <summary>
	/// Segment implements none of the record interfaces and has no Name override, so it exists only
	/// as part of a Group here.
	/// </summary>
	public class Segment : EntityBase
	{
		public virtual BaseShape Start { get; set; }

		/// <summary>
		/// Length carries [LabelRecord] instead of [IndexLabelTag], which sets it apart from Offset
		/// and from the other measures.
		/// </summary>
		[LabelRecord]
		public virtual double Length { get; set; }
		[IndexLabelTag]
		public virtual double Offset { get; set; }
	}
	public class Group : EntityBase, Element2, IResettable, IValued, IRecord
	{
		public override string Name { get; set; }

		public virtual BaseShape Origin { get; set; }

		/// <summary>
		/// Segments starts as an empty list, so a new Group can be enumerated without a null check.
		/// The public setter can still replace it, including with null.
		/// </summary>
		public virtual System.Collections.Generic.List<Segment> Segments { get; set; } = new System.Collections.Generic.List<Segment>();

		public virtual Convention CurrentStage { get; set; } = Convention.abc;
	}
	public class Tier : EntityBase, Element2, IResettable, IValued, IRecord
	{
		public override string Name { get; set; }

		public virtual Grade Grade { get; set; }

		/// <summary>
		/// Multiplier starts at 1 rather than int's default of 0. Unlike its neighbours, Tier has
		/// no CurrentStage.
		/// </summary>
		public virtual int Multiplier { get; set; } = 1;

		public virtual BaseShape Anchor { get; set; }
	}
	public class Estimate : EntityBase, Element2, IResettable, IValued, IRecord
	{
		public override string Name { get; set; }

		[IndexLabelTag]
		public virtual double LowEstimate { get; set; }
		[IndexLabelTag]
		public virtual double HighEstimate { get; set; }

		public virtual BaseShape Origin { get; set; }
		public virtual Frequency Measurement { get; set; }

		/// <summary>
		/// Mean, Variance and Deviation are stored independently, and nothing here derives
		/// Deviation from Variance.
		/// </summary>
		[IndexLabelTag]
		public virtual double Mean { get; set; }
		[IndexLabelTag]
		public virtual double Variance { get; set; }
		[IndexLabelTag]
		public virtual double Deviation { get; set; }

		public virtual Convention CurrentStage { get; set; } = Convention.abc;
	}
	public class Route : EntityBase, Element2, IResettable, IValued, IRecord
	{
		public override string Name { get; set; }

		[IndexLabelTag]
		public virtual double Distance { get; set; }

		public virtual BaseShape Origin { get; set; }
		public virtual Frequency Measurement { get; set; }

		[IndexLabelTag]
		public virtual double Duration { get; set; }
		[IndexLabelTag]
		public virtual double Cost { get; set; }
		[IndexLabelTag]
		public virtual double Risk { get; set; }

		public virtual Convention CurrentStage { get; set; } = Convention.abc;
	}
}
