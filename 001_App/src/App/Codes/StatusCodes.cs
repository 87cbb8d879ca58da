namespace App.Codes
{
	/// <summary>
	/// In every enum in this file, the members are numbered from zero in declaration order, so
	/// ItemN has the value N.
	/// </summary>
	public enum Orientation
	{
		Item0,
		Item1,
		Item2,
		Item3,
		Item4,
		Item5,
		// The one name a caller gives (Measurements2.ForceSettings' default mode); the order is not
		// in the source.
		Horizontal = Item0
	}

	public enum AlignmentKind
	{
		Item0,
		Item1,
		Item2,
		Item3,
		Item4,
		Item5,
		Item6,
		Item7,
		Item8,
		// The name Dispatch.Telemetry gives its default, "not the enum's zero value".
		HalfIncludeSuport = Item1
	}

	/// <summary>
	/// This enum has 14 members with values 0 to 13. Inserting a member shifts every later value.
	/// </summary>
	public enum Alignment
	{
		Item0,
		Item1,
		Item2,
		Item3,
		Item4,
		Item5,
		Item6,
		Item7,
		Item8,
		Item9,
		Item10,
		Item11,
		Item12,
		Item13,
		// The first free slot.
		Center = Item0
	}

	/// <summary>
	/// This enum has 20 members with values 0 to 19. Any value kept outside the code changes
	/// meaning if the members are reordered.
	/// </summary>
	public enum ProfileKind
	{
		Item0,
		Default = Item0,
		Item1,
		Item2,
		Item3,
		Item4,
		Item5,
		Item6,
		Item7,
		Item8,
		Item9,
		Item10,
		Item11,
		Item12,
		Item13,
		Item14,
		Item15,
		Item16,
		Item17,
		Item18,
		Item19
	}

	public enum LevelTier
	{
		Item0,
		Item1,
		Item2,
		Item3,
		Item4,
		Item5,
		Item6,
		Item7,
		Item8,
		Item9,
		// Dispatch.Telemetry's default: the zero slot, as an unset field holds.
		Default = Item0
	}

	public enum QualityGrade
	{
		Item0,
		Item1,
		Item2,
		Item3,
		Item4,
		Item5,
		Item6,
		// Measurements2.Reading's default: "Auto rather than the enum's first member".
		Auto = Item1
	}

	public enum ProfileMode
	{
		Item0,
		Default = Item0,
		Item1,
		Item2,
		Item3,
		Item4,
		Item5,
		Item6,
		Item7,
		Item8
	}

	public enum ShapeKind
	{
		Item0,
		Item1,
		Item2,
		Item3,
		Item4,
		Item5,
		Item6,
		Item7,
		Item8,
		Item9,
		Item10,
		Item11,
		Item12,
		Item13,
		Item14,
		Item15,
		Item16,
		Item17,
		Item18,
		// Dispatch.Telemetry's default: the zero slot, as an unset field holds.
		Default = Item0
	}

	public enum PhaseKind
	{
		Item0,
		Item1,
		Item2,
		Item3,
		Item4,
		Item5,
		// Core.Models.FluidState's default: the zero slot, as an unset field holds.
		Unknown = Item0
	}
}
