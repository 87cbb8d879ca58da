// Used by part 007's family loader (compiled in 001).
using ModelBases;

namespace Specs
{
    /// <summary>A family element to place: its source (a material reference names the family data and material).</summary>
    public class FamilyElementSpec : ModelBase, ElementFilterItem
    {
        public virtual ModelBase Source { get; set; }
    }

    /// <summary>A family element placed as an instance (instance template, host levels) rather than by type.</summary>
    public class InstanceSpec : FamilyElementSpec { }

    /// <summary>A profile setting of a placed element; the logs name it by identifier.</summary>
    public class ProfileSetting : ModelBase, ElementFilterItem { }
}
