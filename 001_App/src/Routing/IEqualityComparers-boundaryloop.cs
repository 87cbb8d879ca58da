/*
 * Declares a bag container with a threshold, a holder for two lists of groups, and a comparer that
 * judges shared settings by their Primary value alone.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Geometry;
using Diagram.Model;

namespace Routing
{
    public class ThresholdedBag: BagContainer
    {
        public ConcurrentBag<LineSegment> Items { get; set; } = new ConcurrentBag<LineSegment>();
        /// <summary>
        /// Starts at double.MaxValue, so any finite value compares as smaller.
        /// </summary>
        public double Threshold { get; set; } = double.MaxValue;
    }
    public class PathGroups
    {
        public List<List<Layer>> PrimaryGroups { get; set; }
        public List<List<ElementNode>> SecondaryGroups { get; set; }
    }
    public class KeyComparer : IEqualityComparer<ISharedSettings>
    {
        public bool Equals(ISharedSettings x, ISharedSettings y)
        {
            // Equals and GetHashCode both use only Primary, so settings that compare equal also
            // share a hash.
            return x.Primary.Equals(y.Primary);
        }

        
        public int GetHashCode(ISharedSettings settings)
        {
            return settings.Primary.GetHashCode();
        }
    }
}
