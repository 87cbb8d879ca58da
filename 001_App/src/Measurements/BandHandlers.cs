// Used by part 007's family loader (compiled in 001): the band
// handlers of a material; their kind decides a family's visibility filter mode.
using x6a2cd1f8a574f009;

namespace Measurements
{
    public interface IBandHandler
    {
        string Identifier { get; }
    }

    public class PrimaryBandHandler : ModelBase, IBandHandler { }

    public class SecondaryBandHandler : ModelBase, IBandHandler { }

    public class TertiaryBandHandler : ModelBase, IBandHandler { }
}
