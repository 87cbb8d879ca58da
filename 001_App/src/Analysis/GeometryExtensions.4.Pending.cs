using App.Configuration;
using App.Contracts3;
using App.Geometry;
using App.Graph2;
using App.Model.Records;
using App.Models4;
using App.Profiles;
using Diagnostics;
using Elements2;
using Geometry;
using Model;
using Model.Nodes;
using Records4;
using Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Valuation;
using EntryList = Models.EntryList;

namespace Analysis
{

    public static partial class GeometryExtensions
    {
        public static Order FindById(this List<Order> aa, Guid id)
        {
            // Returns the first order whose Description equals id, or null if there is none.
            return aa.Where(b => b.Description == id).FirstOrDefault();
        }

        public static List<Order> CastToEntries(this List<IEntity> aa)
        {
            // After conversion and sorting, any item that is not an Order is added as null rather
            // than skipped.
            aa = Cloner.ToCTypeAndSort(aa, typeof(Order));
            List<Order> drawBlock = new List<Order>();
            foreach (IEntity l in aa) drawBlock.Add(l as Order);
            return drawBlock;
        }

        public static PairHolder<List<Order>, List<Order>> SplitByAxis(this List<Order> aa, Vector3D axis, bool includeBoundary = false, double tolerance = 0.000001)
        {
            RangeFilter filter = new RangeFilter();
            filter.Reference = axis;
            filter.IncludeBoundary = includeBoundary;
            filter.Tolerance = tolerance;
            // Entries matching the reference go to First; Second holds every entry whose
            // Description is not among First's, so an entry lands in exactly one list unless two
            // entries share a Description.
            List<Order> _aa = aa.Where(filter.MatchesReachable).ToList();
            // ExcludedIds is assigned a lazy LINQ projection over _aa; it is read when the second
            // Where runs, after _aa is already a fixed list.
            filter.ExcludedIds = _aa.Select(l => l.Description);
            List<Order> _bb = aa.Where(filter.NotInExcluded).ToList();
            return new PairHolder<List<Order>, List<Order>>
            {
                First = _aa,
                Second = _bb
            };
        }

        public static CurveMode GetMidGrade(this EntryList aa)
        {
            // Averages the modes of the first curve on the first entry and on the last entry.
            // Integer division truncates, so Level1 and Level2 give Level1.
            if (aa == null || aa.Entries.Count == 0) return CurveMode.None;

            ICurve first = aa.Entries.First().Details.Links.Where(adp => adp is ICurve).FirstOrDefault() as ICurve;
            ICurve last = aa.Entries.Last().Details.Links.Where(adp => adp is ICurve).FirstOrDefault() as ICurve;

            if (first == null || last == null) return CurveMode.None;

            int rst = (int)first.Mode + (int)last.Mode;
            return (CurveMode)(rst / 2);
        }

        public static double GetBandAngle(this Node aa)
        {
            if (aa == null) return 0;

            ICurve first = aa.Links.Where(adp => adp is ICurve).FirstOrDefault() as ICurve;
            if (first == null) return 0;
            // Each level adds 0.04, from 0 at Level0 to 0.2 at Level5. Unlisted modes, a null
            // node, or no curve all give 0.
            switch (first.Mode)
            {
                case CurveMode.Level0: return 0;
                case CurveMode.Level1: return 0.04;
                case CurveMode.Level2: return 0.08;
                case CurveMode.Level3: return 0.12;
                case CurveMode.Level4: return 0.16;
                case CurveMode.Level5: return 0.2;
            }
            return 0;
        }

        public static double GetRatio(this Sample aa)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullSampleText());
                // -1 flags a null sample, while 0 means the sample has no curve. A zero Bias gives
                // infinity or NaN, not an error.
                return -1;
            }

            ICurve rq = aa.Details.Links.Where(child => child is ICurve).FirstOrDefault() as ICurve;
            if (rq == null) return 0;
            return aa.Weight / rq.Bias;
        }

        public static List<Curve2> GetInlierArcs(this Container aa, double tolerance = 0.000001, double boundary = 0.000001, double angleTolerance = 0.000001)
        {
            if (aa == null) return null;
            // compute direction.
            double theta = aa.ComputeAngle(tolerance, boundary);
            // Angles within angleTolerance of 0 or 180 degrees mean the outline is axis-aligned;
            // the method then alerts and returns null instead of an empty list. A -1 from
            // ComputeAngle falls outside both bands and is not caught here.
            if ((theta >= 0.0 - angleTolerance && theta <= 0.0 + angleTolerance)
                || (theta >= 180.0 - angleTolerance && theta <= 180.0 + angleTolerance))
            {
                Logger.Alert(StringTable.AxisAlignedText());
                return null;
            }

            Polyline ccol = aa.ToProfileCurveLoops();
            if (ccol == null) return null;

            ArcBuilder sides = new ArcBuilder();
            // The two maxima are read from a fresh sampling of the same outline each time; both
            // must come from ccol so the equality tests below compare against points that actually
            // lie on it.
            sides.FirstValue = GeometryExtensions3.SamplePoints(ccol).Select(DelegateCache.Instance.ReadDgy).Max();
            sides.SecondValue = GeometryExtensions3.SamplePoints(ccol).Select(DelegateCache.Instance.ReadDgyB).Max();

            List<Curve2> rstLineToLine = new List<Curve2>();
            // Only pieces that touch the largest first value exactly once and the largest second
            // value exactly once are kept, so a piece running along one of those extremes (two or
            // more hits) is dropped.
            foreach (Curve2 temp in GeometryExtensions2.SplitAtIntersections(ccol, GeometryExtensions3.GetProfiles((Contour)ccol, 0.000001, 0.000001), 0.000001))
            {
                if (GeometryExtensions3.AsPointList(temp).Count(sides.EqualsFirstValue) == 1
                    && GeometryExtensions3.AsPointList(temp).Count(sides.EqualsSecondValue) == 1)
                {
                    rstLineToLine.Add(temp);
                }
            }

            return rstLineToLine;
        }

        public static List<Document2> CastToRecords(this List<IEntity> aa)
        {
            // Any item that is not a Document2 after conversion is added as null.
            aa = Cloner.ToCTypeAndSort(aa, typeof(Document2));
            List<Document2> drawRoot = new List<Document2>();
            foreach (IEntity l in aa) drawRoot.Add(l as Document2);
            return drawRoot;
        }

        public static List<Document2> FilterByLabel(this List<Document2> aa, string title)
        {
            LabelFilter filter = new LabelFilter();
            filter.TitleName = title;
            List<Container> containers = new List<Container>();
            foreach (Document2 l in aa) containers.Add(l);
            // The documents are widened to Container only so FilterByType can be applied; the cast
            // back relies on the filter keeping only objects that came from aa.
            containers = FilterByType(containers, typeof(TextFields));
            containers = containers.Where(filter.HasTitle).ToList();

            List<Document2> drawRoot = new List<Document2>();
            foreach (Container l in containers) drawRoot.Add(l as Document2);
            return drawRoot;
        }

}
}
