using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Autodesk.Revit.DB;
using App.ElementExport;
using App.Strings;
using GeometryModel;
using ItemOperations;
using ScheduleModel;
using Sessions;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {
        public static double TotalValue(this List<TagElement> w)
        {
            // An empty list totals 0.
            return w.Sum(x => x.ElementValue());
        }
        private static double ElementValue(this TagElement w)
        {
            var accumulator = new SumAccumulator();
            // The weight set is read fresh on every call, so a list total always uses the
            // session's current weights; TotalValue repeats this lookup once per element.
            var weights = TagSessionManager.x6beeaffe57c9fd0b().x82b392628deb2b7a().x56d759ee09c4456e();
            // Starts from zero so each element's value is built only from the weighted terms
            // below.
            accumulator.Total = 0;
            accumulator.Total += weights.x675f7d3468fbfa50() * w.x5027dd5178c60342().xf9b41f67d7ae2136();
            accumulator.Total += weights.xe20312345c1e75ee() * w.x5027dd5178c60342().x882df39e27630390();
            accumulator.Total += weights.x9c9d323d8520946a() * w.x5027dd5178c60342().xb1f2d96eee87f9a5();
            accumulator.Total += weights.xaf0e34b51422efea() * w.x5027dd5178c60342().x85ec2f494dfc1ff6();

            // Only the first matching type adds its extra term; an element of none of these types
            // gets only the four shared terms.
            if (w is ItemRecord record)
                accumulator.Total += record.x35ac4d620f9fc6b8() * weights.xa212759c8adb2911();
            else if (w is PlanarElement planar)
                accumulator.Total += planar.x33ecf674a1823fec() * weights.xc5fb8fc572d9e8b7();
            else if (w is SolidElement solid)
                accumulator.Total += solid.xf60e2b4b53e4584d() * weights.xc078c05003c05845();

            // Child values are folded in only when this member is null, so an element is not
            // counted twice through both paths.
            if (w.x756748b434e26c83() is null)
                w.xa4787e23c2a7a163().ForEach(accumulator.Accumulate);

            return accumulator.Total;
        }
        public static void RunRefreshCycle()
        {
            Fentetor.App.GateChecks.x0df6f1cad36c49da(StringTable.LazyString354(), 5);
            // Five steps of ten 500 ms sleeps block the calling thread for about 25 seconds in
            // all, between the opening and closing gate calls.
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    Thread.Sleep(500);
                }
            }
            Fentetor.App.GateChecks.x7d9eb7acb13e2462();
        }

        // assign Tag Clash Size for each Tag  
        public static void AssignClashCounts(this List<TagViewEntry> w)
        {
            // Items is filled before AddTyped runs over it, so every entry's style is registered
            // before counts are read.
            var assignment = new TagAssignment();
            assignment.Items = w.Select(x => x.TagStyle).ToList();
            assignment.Items.ForEach(assignment.AddTyped);

            foreach (TagViewEntry ub in w)
            {
                foreach (TagElement re in assignment.Items)
                {
                    // Entries sharing a style each receive the same leader count; the loop keeps
                    // scanning, so a repeated style sets the count again with the same value.
                    if (ub.TagStyle != re) continue;

                    ub.TagClashCount = TagExtensions3.GetLeaderCount(re);
                }
            }
        }
        public static void LogIfEnabled(this string w)
        {
            // Messages are dropped silently unless this flag is set on the primary model.
            if (ModelRegistry.Instance.Primary.xa3b94c787031c72e.x3ea970e38402dda6)
                Fentetor.App.GateChecks.x21e49eb2b299c9f7(w);
        }
        public static List<ClashItem> FixtureElements = new List<ClashItem>();
        public static List<List<TagElement>> ClashGroups = new List<List<TagElement>>();
        public static ElementId FirstViewId = null;
        public static ViewSheet ActiveSheet = null;
        public static List<Candidate> TagPoints = new List<Candidate>();
        public static List<GeometrySketch> SketchItems = new List<GeometrySketch>();
        public static List<TagElement> ClashElements = new List<TagElement>();
        public static List<GeometryCurve> LineSegments = new List<GeometryCurve>();
        private static int progressPerView = 18;
        private static int defaultTagOffset = 13;
        private static int spacing = 8;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static List<ElementId> pendingIds = new List<ElementId>();
    }
}
