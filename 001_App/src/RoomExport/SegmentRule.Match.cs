// Members the space commands call: what a rule matches spaces and
// rooms by, and the parameter it reads.
namespace RoomExport
{
    /// <summary>What a comparison rule matches: a space's or a room's name, number or boundary.</summary>
    public enum SpaceMatchValueType
    {
        None = 0,
        SpaceName = 1,
        SpaceNumber = 2,
        RoomName = 3,
        RoomNumber = 4,
        SpaceBoundary = 5,
        RoomBoundary = 6,
    }

    public partial class SegmentRule
    {
        public virtual SpaceMatchValueType Kind { get; set; }

        /// <summary>The parameter the rule reads: its secondary (space-side) target's name, else its primary one's.</summary>
        public virtual string ParameterName => SecondaryTarget?.Name ?? PrimaryTarget?.Name;
    }
}
