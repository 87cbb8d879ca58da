// Used by part 007's family loader (compiled in 001): the band
// handlers of a material; their kind decides a family's visibility filter mode.
using ModelBases;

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
