// The tag set's columns Tag1..Tag11 are the slots' first eleven columns under their own names.
namespace App.Tags
{
	public partial class PrimarySlots
	{
		object ITagSet.Tag1 { get => AlphaSlot01; set => AlphaSlot01 = value; }
		object ITagSet.Tag2 { get => AlphaSlot02; set => AlphaSlot02 = value; }
		object ITagSet.Tag3 { get => AlphaSlot03; set => AlphaSlot03 = value; }
		object ITagSet.Tag4 { get => AlphaSlot04; set => AlphaSlot04 = value; }
		object ITagSet.Tag5 { get => AlphaSlot05; set => AlphaSlot05 = value; }
		object ITagSet.Tag6 { get => AlphaSlot06; set => AlphaSlot06 = value; }
		object ITagSet.Tag7 { get => AlphaSlot07; set => AlphaSlot07 = value; }
		object ITagSet.Tag8 { get => AlphaSlot08; set => AlphaSlot08 = value; }
		object ITagSet.Tag9 { get => AlphaSlot09; set => AlphaSlot09 = value; }
		object ITagSet.Tag10 { get => AlphaSlot10; set => AlphaSlot10 = value; }
		object ITagSet.Tag11 { get => AlphaSlot11; set => AlphaSlot11 = value; }
	}

	public partial class SecondarySlots
	{
		object ITagSet.Tag1 { get => BetaSlot01; set => BetaSlot01 = value; }
		object ITagSet.Tag2 { get => BetaSlot02; set => BetaSlot02 = value; }
		object ITagSet.Tag3 { get => BetaSlot03; set => BetaSlot03 = value; }
		object ITagSet.Tag4 { get => BetaSlot04; set => BetaSlot04 = value; }
		object ITagSet.Tag5 { get => BetaSlot05; set => BetaSlot05 = value; }
		object ITagSet.Tag6 { get => BetaSlot06; set => BetaSlot06 = value; }
		object ITagSet.Tag7 { get => BetaSlot07; set => BetaSlot07 = value; }
		object ITagSet.Tag8 { get => BetaSlot08; set => BetaSlot08 = value; }
		object ITagSet.Tag9 { get => BetaSlot09; set => BetaSlot09 = value; }
		object ITagSet.Tag10 { get => BetaSlot10; set => BetaSlot10 = value; }
		object ITagSet.Tag11 { get => BetaSlot11; set => BetaSlot11 = value; }
	}
}
