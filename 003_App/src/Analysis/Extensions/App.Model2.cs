/*
 * Two equality comparers for model records: each treats two instances as equal when they are the
 * same reference or when every listed member matches with ==, and hashes only by Name. Because
 * equal records always have equal names, the name-only hash stays consistent with Equals, while
 * records that share a name fall into one bucket and are told apart by the full member check.
 */
using System.Collections.Generic;

namespace Analysis.Extensions
{
    public class CompactRecordComparer : IEqualityComparer<App.Model2.Curve2>
    {
        public bool Equals(App.Model2.Curve2 a, App.Model2.Curve2 b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null) return false;
            if (a.Name == b.Name && a.StartPoint == b.StartPoint && a.EndPoint == b.EndPoint && a.ControlA == b.ControlA && a.ControlB == b.ControlB && a.Width == b.Width && a.Height == b.Height && a.Depth == b.Depth && a.Rotation == b.Rotation) return true;
            return false;
        }
        public int GetHashCode(App.Model2.Curve2 a)
        {
            if (a is null) return 0;
            if (a.Name != null) return a.Name.GetHashCode();
            return 0;
        }
    }
    public class FullRecordComparer : IEqualityComparer<App.Model2.Transform3D>
    {
        public bool Equals(App.Model2.Transform3D a, App.Model2.Transform3D b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null) return false;
            if (a.Name == b.Name && a.Origin == b.Origin && a.Target == b.Target && a.Up == b.Up && a.Left == b.Left && a.Right == b.Right && a.Forward == b.Forward && a.X == b.X && a.Y == b.Y && a.Z == b.Z && a.Pitch == b.Pitch && a.Yaw == b.Yaw && a.Roll == b.Roll) return true;
            return false;
        }
        /// <summary>
        /// Null records and records without a name all hash to 0, so only Equals separates them.
        /// </summary>
        public int GetHashCode(App.Model2.Transform3D a)
        {
            if (a is null) return 0;
            if (a.Name != null) return a.Name.GetHashCode();
            return 0;
        }
    }
}
