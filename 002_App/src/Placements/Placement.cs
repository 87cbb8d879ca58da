namespace Placements
{
    /// <summary>Where and when a measured record was placed.</summary>
    public class Placement : DataEntityBase, IIdentified { }
}
