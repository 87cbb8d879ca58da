using System.Collections.Generic;

namespace Valuation
{
    /// <summary>
    /// Closure classes of SectionExtensions members:
    /// the evenly spaced curve parameters of Discretize (parameter i of Denominator is i /
    /// Denominator, so 0 and 1 are both ends) and the name match of FilterByName.
    /// </summary>
    public static partial class SectionExtensions
    {
        private sealed class ArcSampler
        {
            public int Denominator;

            public double Divide(int index) => (double)index / Denominator;
        }

        private sealed class NameFilter
        {
            public string TargetName;

            public bool MatchesName(global::Models.EntryList entry) => entry.Name == TargetName;
        }
    }
}
