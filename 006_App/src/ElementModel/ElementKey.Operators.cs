namespace ElementModel
{
    public partial class ElementKey
    {
        // The review compares keys with == (TagExtensions2.BuildTagAssignments, TagDialogHandler
        // MatchArrangements): two keys of the same element are equal, as Equals says.
        public static bool operator ==(ElementKey a, ElementKey b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));

        public static bool operator !=(ElementKey a, ElementKey b) => !(a == b);
    }
}
