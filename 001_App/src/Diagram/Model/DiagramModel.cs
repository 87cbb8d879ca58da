/*
 * Declares shared diagram enums, most numbered by position from zero and some pinned explicitly,
 * and ISharedSettings, which pairs a Network2 with a Block2 and an enable flag.
 */
namespace Diagram.Model
{
    public enum SharedKindA
    {
        Kind0,
        Kind1,
        Kind2
    }

    public enum SharedKindB
    {
        Kind0,
        Kind1
    }

    /// <summary>
    /// No member has value 4: Kind3 = 3 is followed by Kind5 = 5, so (SharedKindC)4 is an unnamed
    /// value and Enum.IsDefined returns false for it.
    /// </summary>
    public enum SharedKindC
    {
        Kind0,
        Kind1,
        Kind2,
        Kind3,
        Kind5 = 5
    }

    /// <summary>
    /// The alias at the end shares value 0 with Kind0, so equality tests cannot tell them apart and
    /// a switch cannot list both as separate cases.
    /// </summary>
    public enum SharedKindD
    {
        Kind0,
        Kind1,
        Kind2,
        // Kind0 (the room layout: FindContainingSpace looks up rooms for it, Kind1 spaces) under
        // the name GroupElementsForBundling and ClusterElementsByGroup test beside Kind1.
        埋入 = Kind0
    }

    public enum SharedKindE
    {
        Kind0,
        Kind1,
        Kind2,
        Kind3,
        Kind4
    }

    public enum SharedKindF
    {
        Kind0,
        Kind1,
        Kind2,
        Kind3
    }

    public enum SharedKindG
    {
        Kind0,
        Kind1,
        Kind2,
        Kind3
    }

    public enum SharedKindH
    {
        Kind0 = 0,
        Kind1 = 1,
        Kind2 = 2
    }

    public enum SharedKindI { Kind0, Kind1, Kind2, Kind3 }

    public enum SharedKindJ
    {
        Kind0 = 0,
        Kind1 = 1,
        Kind2 = 2,
        Kind3 = 3
    }

    /// <summary>
    /// Only Kind0 is pinned; the rest count up from it, so Kind3 = 3.
    /// </summary>
    public enum SharedKindK
    {
        Kind0 = 0,
        Kind1,
        Kind2,
        Kind3
    }

    public enum SharedKindL
    {
        Kind0 = 0,
        Kind1,
        Kind2,
        Kind3,
        Kind4
    }

    public enum SharedKindM
    {
        Kind0,
        Kind1,
        Kind2,
        Kind3,
        Kind4
    }

    public enum SharedKindN
    {
        Kind0,
        Kind1,
        Kind2
    }

    /// <summary>
    /// Values are pinned so that each KindN equals N, from Kind0 = 0 to Kind9 = 9.
    /// </summary>
    public enum SharedKindO
    {
        Kind0 = 0, Kind1 = 1,
        Kind2 = 2, Kind3 = 3,
        Kind4 = 4, Kind5 = 5,
        Kind6 = 6, Kind7 = 7,
        Kind8 = 8, Kind9 = 9
    }

    public enum SharedKindP
    {
        Kind0 = 0,
        Kind1 = 1,
        Kind2 = 2,
        Kind3 = 3,
        Kind4 = 4,
        Kind5 = 5,
        Kind6 = 6,
        Kind7 = 7,
        Kind8 = 8
    }

    public interface ISharedSettings
    {
        Network2 Primary
        {
            get;
            set;
        }

        Block2 Secondary
        {
            get;
            set;
        }

        bool IsEnabled
        {
            get;
            set;
        }

        // The tag placer reads the owner's block (Secondary) as Block; Element2 holds it so.
        Block2 Block
        {
            get;
        }
    }
}
