// Two members the shape checks of SectionExtensions.4/.5.cs call under other names than the ones
// they are written under: ComputeClearance is GetOffset (its comment: "the clearance is five times
// Upper ..."), GetMinimumhead_space is GetFactorForKind (xb2c753675e26e55a: the head space must
// reach "the kind-specific minimum from GetFactorForKind").
using Forces;

namespace Valuation
{
    public static partial class SectionExtensions
    {
        public static double ComputeClearance(this IExtent k) => GetOffset(k);

        public static double GetMinimumhead_space(IExtent k) => GetFactorForKind(k);
    }
}
