using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using App.Metrics;
using Conversion;
using Diagnostics;
using Forces;
using Geometry;
using Model;
using Models;
using Resources;
namespace Valuation
{
    public static partial class SectionExtensions
    {
        /// <summary>
        /// Sums the item values of entries whose last point lies above the account's fitted plane
        /// once the plane is offset by the balance. Any failed precondition returns 0 rather than
        /// throwing.
        /// </summary>
        public static double ComputeEffectiveArea(this Account account, List<LedgerEntry> entries, double tolerance = 1e-09)
        {
            if (ReportMissing(account, StringTable.Text010(), StringTable.LedgerEntriesText())) return 0d;
            if (Cloner.IsNullOrEmpty(entries, StringTable.Text010(), StringTable.LedgerEntriesText())) return 0d;
            // Even one entry for which IsItemNotEmpty holds makes the whole sum 0.
            if (entries.Any(DelegateCache.Instance.IsItemNotEmpty)) return 0d;
            if (!IsFreeOfCollisions(account, entries, tolerance))
            {
                Logger.Log(StringTable.CollisionWarningText());
                return 0d;
            }

            List<Vector3D> points = entries.Select(DelegateCache.Instance.SelectLastByValue).ToList();
            Pose plane = GeometryExtensions.FitPlane(account.Owner, 1e-06);
            // The normal is flipped to point up, so the offset below always moves the plane
            // downward and "above" always means higher Z.
            if (plane.Normal.Z < 0d) plane.Normal *= -1d;
            plane.Location -= plane.Normal * ConvertedValueToDouble(account.Balance);

            double total = 0d;
            for (int i = 0; i < points.Count; i++)
            {
                // Each entry is deep-cloned before Debit is overwritten, so the caller's list is
                // never changed.
                LedgerEntry entry = Cloner.DeepClone(entries[i]);
                Vector3D point = points[i];
                Vector3D projected = GeometryExtensions2.ProjectPointOntoPlane(point, plane);
                // Points on or below the plane add nothing; only a strict Z excess counts.
                if (point.Z > projected.Z)
                {
                    entry.Debit = new LineSegment { First = projected, Second = point };
                    total += ComputeItemValue((IPivotBinding)entry);
                }
            }
            return total;
        }
}
}
