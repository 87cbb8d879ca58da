/*
 * Declares twelve named channel kinds, valued 0 to 11 in order.
 */
namespace App.Codes
{
    public enum ChannelKind
    {
        Standard,
        Compact,
        Extended,
        Legacy,
        Custom,
        Reserved,
        Hidden,
        Pending,
        Active,
        Archived,
        Locked,
        Retired,
    }
}
