using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using ElementHelpers;

namespace GeometryModel
{
    /// <summary>An axis-aligned box of the tagging engine (engine units): its lowest and highest corners.</summary>
    public partial class BoundsInfo
    {
        private Candidate min;
        private Candidate max;

        public BoundsInfo(Candidate min, Candidate max)
        {
            this.min = min;
            this.max = max;
        }

        public BoundsInfo(BoundingBoxXYZ box) : this(VectorConverter.ToCandidate(box.Min), VectorConverter.ToCandidate(box.Max)) { }

        public Candidate GetMin() => min;
        public Candidate GetMax() => max;

        // The corners under the names the tag export reads and moves them by.
        public Candidate GetXYZDirection() => min;
        public Candidate GetYXZDirection() => max;
        public void UpdateXYZDirection(Candidate corner) => min = corner;
        public void UpdateYXZDirection(Candidate corner) => max = corner;
    }

    /// <summary>Tells grid directions apart: two directions are one axis when they are parallel (either way) within the angle tolerance.</summary>
    public class AxisComparer : IEqualityComparer<DirectionInfo>
    {
        private readonly double tolerance;

        public AxisComparer(double tolerance) { this.tolerance = tolerance; }

        public bool Equals(DirectionInfo a, DirectionInfo b)
        {
            if (a == null || b == null) return a == b;
            double cosine = Math.Abs(a.X * b.X + a.Y * b.Y + a.Z * b.Z) / (a.GetLength() * b.GetLength());
            return Math.Acos(Math.Min(1, cosine)) <= tolerance;
        }

        // Within a tolerance equality is not transitive, so every direction shares one hash bucket and Equals decides.
        public int GetHashCode(DirectionInfo direction) => 0;
    }

    /// <summary>The engine's tolerances.</summary>
    public static class SettingsProvider
    {
        /// <summary>An angle tolerance of the given number of degrees, in radians.</summary>
        public static double GetTolerance(double degrees) => degrees * Math.PI / 180;
    }
}
