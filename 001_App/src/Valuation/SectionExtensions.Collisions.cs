// The collision check of an account's ledger entries (SectionExtensions.IsFreeOfCollisions).
using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using App.Metrics;
using Diagnostics;
using Forces;
using Geometry;
using Conversion;
using Loading;
using Model;
using Models;
using Records4;
using Resources;
using static System.Math;

namespace Valuation
{
    public static partial class SectionExtensions
    {

        /// <summary>
        /// Returns true only if every entry's Credit location is within Balance of the Owner's plan
        /// curve, every projected point lies inside the Owner's outline, and no rotated Credit
        /// shape crosses that outline. The tolerance m is applied in all of the geometric tests.
        /// </summary>
        public static bool IsFreeOfCollisions(this Account k, List<LedgerEntry> l, double m = 1e-6)
        {
            if (k.ReportMissing(StringTable.Text010(), StringTable.Text3909()))
                return false;
            if (Cloner.IsNullOrEmpty(l, StringTable.Text010(), StringTable.Text3909()))
                return false;

            // Entries with a null Credit fail here without any log message.
            if (l.Any(bg => bg.Credit == null)) return false;

            // A zero Balance is rejected, because no point could then satisfy the distance test
            // below.
            if (k.Balance.ConvertedValueToDouble() == 0)
            {
                Logger.Error(StringTable.Text3910());
                return false;
            }

            // plancp and plantaspoints are built in the same order as l, so index t (and c below)
            // refer to the same entry in all three lists.
            var plancp = l.Select(bg => DelegateCache.Instance.SelectLastByValue(bg)).ToList();
            var dInPlanNf = GeometryExtensions.FitPlane(k.Owner, 1e-6);
            var plantaspoints = plancp.Select(n => n.ProjectPointOntoPlane(dInPlanNf)).ToList();
            var offset = k.Balance.ConvertedValueToDouble();
            for (var t = 0; t < plancp.Count; t++)
            {
                // The tolerance is added to the distance, so each point must stay strictly more
                // than m inside the offset. Example: offset 0.5, m 1e-6, distance 0.4999995 gives
                // 0.5000005 > 0.5, so the entry fails.
                if (GeometryExtensions3.Distance(plancp[t], plantaspoints[t]) + m > offset)
                {
                    Logger.Error(StringTable.Text3911());
                    return false;
                }
            }

            var yn = k.Owner.Parent;
            if (!GeometryExtensions3.InvokeIsWithinRegion(yn, plantaspoints, true, m))
            {
                Logger.Error(StringTable.Text3914());
                return false;
            }

            for (var c = 0; c < plantaspoints.Count; c++)
            {
                // The cast through object throws at runtime if a Credit is not a PriceQuote.
                var or = (PriceQuote)(object)l[c].Credit;
                // A Credit without Source only produces a warning and is skipped, so its shape is
                // never tested against the outline.
                if (or.Source == null)
                {
                    Logger.Warning(StringTable.Text3912());
                    continue;
                }

                var tt = or.Source.Links.ToList();
                // Each curve is moved to the projected point, then turned about the vertical axis
                // through that point by Amount plus π/2 (2π/4). Translating first puts the pivot
                // at the shape's placed position.
                foreach (var tr in tt.Select(v => GeometryExtensions2.TranslatePrimitive(v, GeometryFactory.VectorFromPoint(plantaspoints[c])))
                    .Select(v => GeometryExtensions2.DispatchRotation(v, plantaspoints[c],
                        Vector3.UnitZ,
                        or.Amount + 2d * PI / 4)))
                {
                    // Any single intersection with the outline fails the whole set.
                    if (GeometryExtensions3.IntersectPaths(tr, yn, 1e-6).Count <= 0) continue;

                    Logger.Error(StringTable.Text3913());
                    return false;
                }
            }

            return true;
        }
}
}
