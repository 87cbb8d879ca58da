/*
 * Declares plain data holders for routing records, plus two equality helpers. UnorderedPair puts
 * its two members in a canonical order when it is built, so a pair and its reverse store the same
 * First and Second. SegmentComparer treats two vectors as equal when GeometryExtensions.IsParallel
 * reports them parallel within its tolerance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Geometry;
using App.Attachments;
using Diagram.Model;

namespace Routing
{
    /// <summary>
    /// Every list property starts empty, so readers can enumerate without null checks unless a
    /// setter assigns null.
    /// </summary>
    public class CollectionSnapshot : TimestampedRecord
    {
        public List<LineSegment> Paths { get; set; } = new List<LineSegment>();

        public List<Vector3D> Segments { get; set; } = new List<Vector3D>();

        public List<Polyline> Nodes { get; set; } = new List<Polyline>();

        public List<Network2> Markers { get; set; } = new List<Network2>();

        public List<ElementNode> Vertices { get; set; } = new List<ElementNode>();
        public List<List<ElementNode>> VertexGroups { get; set; } = new List<List<ElementNode>>();
    }
    public class DefaultSnapshot : TimestampedRecord
    {
    }
    public class UnorderedPair<T>
    {
        private readonly T first;
        private readonly T second;

        public T First => first;

        public T Second => second;

        public UnorderedPair(T left, T right)
        {
            // When both value hashes and identity hashes are equal, the else branch runs and right
            // is stored first.
            var h1 = EqualityComparer<T>.Default.GetHashCode(left);
            var h2 = EqualityComparer<T>.Default.GetHashCode(right);

            // Orders by value hash, then by identity hash, so (a, b) and (b, a) store their
            // members in the same order.
            if (h1 < h2 || (h1 == h2 && RuntimeHelpers.GetHashCode(left) < RuntimeHelpers.GetHashCode(right)))
            {
                first = left;
                second = right;
            }
            else
            {
                first = right;
                second = left;
            }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is UnorderedPair<T> other))
                return false;

            // Compares First with First and Second with Second, relying on the constructor's
            // ordering instead of trying both orders.
            return EqualityComparer<T>.Default.Equals(First, other.First) &&
                   EqualityComparer<T>.Default.Equals(Second, other.Second);
        }

        public override int GetHashCode()
        {
            // XOR does not depend on operand order; a null member contributes 0, and a pair whose
            // members have equal hashes hashes to 0.
            return (First?.GetHashCode() ?? 0) ^ (Second?.GetHashCode() ?? 0);
        }
    }
    public class SegmentComparer : IEqualityComparer<Vector3>
    {
        private double tolerance;
        public SegmentComparer(double delta)
        {
            tolerance = delta;
        }

        public bool Equals(Vector3 x, Vector3 y)
        {
            return GeometryExtensions.IsParallel(x, y, tolerance);
        }

        public int GetHashCode(Vector3 vector)
        {
            // A constant hash puts every vector in one bucket, so hash-based collections decide
            // membership by Equals alone, which is what a tolerance test like IsParallel needs.
            return 0;
        }
    }
}
