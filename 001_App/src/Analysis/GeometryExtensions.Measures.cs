/*
 * Turns documents, binding sets, orders, shipments and records into polylines, record lists and
 * order lists, and computes areas, weighted totals, angles and envelopes from them.
 * ConvertToEntries builds orders whose Lines are records expanded from curves. The
 * ToProfileCurveLoops overloads turn each entity kind into a polyline, and most of the measures
 * start from that polyline. On null input most methods log a warning and return null, 0 or -1
 * instead of throwing. Filter objects hold their parameters in fields and supply the predicate
 * methods passed to LINQ Where or FindAll.
 */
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
using Sample = Models.Sample;

namespace Analysis
{

    public static partial class GeometryExtensions
    {
        public static List<Contact> ToRecordList(this Document2 aa)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullDocumentText());
                return null;
            }

            // Cast<Contact> throws InvalidCastException if any expanded element is not a Contact,
            // so a mixed result fails here rather than being filtered.
            return GeometryExtensions3.ExpandInstrument(aa.Attributes).Cast<Contact>().ToList();
        }




        /// <summary>
        /// Each binding set yields one Order, in input order, so indexes in the result line up with
        /// the source list.
        /// </summary>
        public static List<Order> ConvertToEntries(this List<IBindingSet> aa)
        {
            List<Order> newBlks = new List<Order>();

            foreach (IBindingSet o in aa)
            {
                Order blk = new Order();
                blk.Description = o.Name;
                blk.Contact = o.Placement;
                // The root is turned into a link list of curves, and each curve is discretized
                // into records before being stored as the order's lines.
                blk.Lines = ExpandAllToRecords(GeometryExtensions3.AsLinkList(o.Root));
                blk.Shipments = ConvertToFeatures(o.Children);
                // Shipments is never left null, which lets ComputeWeight sum over it without a
                // null check.
                if (blk.Shipments == null) blk.Shipments = new List<Shipment>();
                // The runtime type picks the priority: PaymentRecord is tested first, then
                // ReceiptRecord, and anything else falls back to General.
                blk.Priority = o is PaymentRecord ? UnitCode.Payment : o is ReceiptRecord ? UnitCode.Receipt : UnitCode.General;
                newBlks.Add(blk);
            }
            return newBlks;
        }
    }

    public static partial class GeometryExtensions
    {


        /// <summary>
        /// Point sets match when the counts are equal and each point of aa has some point of bb
        /// within the limit. Pairing is not one-to-one, so two close points in aa may both match
        /// the same point in bb.
        /// </summary>
        public static bool AllMatchWithin(this List<Vector3D> aa, List<Vector3D> bb, double boundary = 0.000001)
        {
            // One limit holder is shared by the per-point filters built in the loop below.
            EpsilonHolder limit = new EpsilonHolder();
            limit.Limit = boundary;
            if (aa.Count != bb.Count) return false;
            foreach (Vector3D a in aa)
            {
                DistanceThresholdFilter filter = new DistanceThresholdFilter();
                filter.Bounds = limit;
                filter.Anchor = a;
                Vector3D corr = bb.Where(filter.WithinLimit).FirstOrDefault();
                if (corr == null) return false;
            }

            return true;
        }

        public static Polyline ToProfileCurveLoops(this Record aa)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullRecordText());
                return null;
            }

            // Discretization uses a tolerance of 1e-6 and 100 as the third argument, the same
            // values used by the other single-entity overloads.
            return GeometryExtensions2.DiscretizeDynamic(aa.Details, 0.000001, 100);
        }

        /// <summary>
        /// Builds a single closed chain from several records by concatenating their points, merging
        /// near-duplicates and appending the first point again as the last one.
        /// </summary>
        public static Polyline ToProfileCurveLoops(this List<Record> aa)
        {
            if (aa == null || aa.Count == 0) return null;
            List<Vector3D> outers = new List<Vector3D>();
            foreach (Record rq in aa) outers.AddRange(GeometryExtensions3.ToPointsDispatch(rq.Details, 0.000001, 0.000001));

            // Points closer than 1e-6 are merged here, so the shared endpoints of adjacent records
            // do not produce zero-length segments.
            outers = App.Geometry.GeometryExtensions.CollapseClusters(outers, 0.000001);
            outers.Add(outers.First());

            return GeometryFactory.CreatePointChain(outers);
        }

        public static Polyline ToProfileCurveLoops(this Order aa)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullOrderText());
                return null;
            }

            return aa.Lines.ToProfileCurveLoops();
        }

        public static Polyline ToProfileCurveLoops(this Shipment aa)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullShipmentText());
                return null;
            }

            return aa.Items.ToProfileCurveLoops();
        }

        public static Polyline ToProfileCurveLoops(this Document2 aa)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullDocumentOutlineText());
                return null;
            }

            return GeometryExtensions2.DiscretizeDynamic(aa.Attributes, 0.000001, 100);
        }

        /// <summary>
        /// Dispatches a container to the overload that matches its runtime type. Any other type
        /// goes to the private object overload, which only logs and returns null.
        /// </summary>
        public static Polyline ToProfileCurveLoops(this Container aa)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullContainerText());
                return null;
            }

            object target = aa;
            if (!(target is Record || target is Order || target is Shipment || target is Document2)) return ToProfileCurveLoops(target);
            // The cast to dynamic defers overload resolution to run time, so the overload for the
            // container's actual type can be chosen instead of this one.
            return ToProfileCurveLoops((dynamic)aa);
        }

        private static Polyline ToProfileCurveLoops(this object aa)
        {
            Logger.Warn(StringTable.UnsupportedTypeText() + aa.GetType());
            return null;
        }

        /// <summary>
        /// Returns the first candidate in list order that passes the radius test, so list order
        /// decides which one wins when several are in range. The center comes from GetMinY applied
        /// to the discretized target.
        /// </summary>
        public static ValuedSetting FindNearestCandidate(this ITargeted aa, List<ValuedSetting> candidates, double radius = 0.000001, double tolerance = 0.000001)
        {
            CenteredRangeFilter filter = new CenteredRangeFilter();
            filter.Radius = radius;
            if (aa == null || candidates == null)
            {
                Logger.Warn(StringTable.NullCandidateText());
                return null;
            }

            filter.Center = GetMinY(GeometryExtensions2.DiscretizeDynamic(aa.Target, tolerance, 100), 3);
            return candidates.Where(filter.WithinRadius).FirstOrDefault();
        }






        /// <summary>
        /// Weighted area: the Returns loop's area times the Receiver value, plus the remaining area
        /// (the whole outline minus Returns) times the Sender value. For example, with a Returns
        /// area of 2, a whole area of 5, Receiver 3 and Sender 4, the result is 2·3 + (5−2)·4 = 18.
        /// With a null Receiver the result is 0 even when Sender is set.
        /// </summary>
        public static double ComputeLength(this Shipment aa)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullShipmentLengthText());
                return 0;
            }
            else
            {
                double rstMain = 0;
                double rstSub = 0;
                if (aa.Receiver != null)
                {
                    if (aa.Returns != null && aa.Returns.Count > 0)
                    {
                        double _rstSub = GeometryExtensions3.Area((Contour)aa.Returns.ToProfileCurveLoops(), 0.000001);
                        rstMain = _rstSub * SectionExtensions.ConvertedValueToDouble(aa.Receiver);

                        if (aa.Sender != null) rstSub = (GeometryExtensions3.Area((Contour)aa.ToProfileCurveLoops(), 0.000001) - _rstSub) * SectionExtensions.ConvertedValueToDouble(aa.Sender);
                    }
                    else rstMain = GeometryExtensions3.Area((Contour)aa.ToProfileCurveLoops(), 0.000001) * SectionExtensions.ConvertedValueToDouble(aa.Receiver);
                }
                return rstMain + rstSub;
            }
        }

        public static List<Document2> FilterByName(this List<Document2> aa, string name)
        {
            NameFilter filter = new NameFilter();
            filter.Name = name;
            return aa.Where(filter.NameMatches).ToList();
        }


        /// <summary>
        /// Collects the outline points of every order in the groups that contain the setting, keeps
        /// those lying at the setting's Amount height, and returns the convex hull of the merged
        /// points.
        /// </summary>
        public static Polyline FindMatchingCenter(this ValuedSetting aa, List<List<Order>> groups)
        {
            CenterMatcher matcher = new CenterMatcher();
            matcher.Point = aa;
            List<List<Order>> matched = groups.FindAll(matcher.ContainsPoint).ToList();
            // Null rather than an empty polyline when no group contains the point.
            if (matched.Count == 0) return null;

            List<Vector3D> points = new List<Vector3D>();
            foreach (List<Order> group in matched)
            {
                foreach (Order order in group)
                {
                    foreach (Vector3D point in GeometryExtensions3.AsPointList(order.ToProfileCurveLoops()))
                    {
                        // The height band is open on both sides and 2e-6 wide, centered on Amount.
                        if (point.Z > aa.Amount - 0.000001 && point.Z < aa.Amount + 0.000001) points.Add(point);
                    }
                }
            }

            return App.Geometry.GeometryExtensions.ConvexHull(App.Geometry.GeometryExtensions.CollapseClusters(points, 0.000001));
        }

        public static double GetMagnitude(this Order aa)
        {
            if (aa == null || aa.Contact == null) return 0;
            return SectionExtensions.ConvertedValueToDouble(aa.Contact);
        }

        public static double GetLargestMagnitude(this Shipment aa)
        {
            if (aa == null || (aa.Receiver == null && aa.Sender == null)) return 0;
            // With both values set, the larger wins: Receiver 3 and Sender 5 give 5.
            if (aa.Receiver != null && aa.Sender != null) return Math.Max(SectionExtensions.ConvertedValueToDouble(aa.Receiver), SectionExtensions.ConvertedValueToDouble(aa.Sender));
            if (aa.Receiver != null) return SectionExtensions.ConvertedValueToDouble(aa.Receiver);
            if (aa.Sender != null) return SectionExtensions.ConvertedValueToDouble(aa.Sender);
            return 0;
        }

        /// <summary>
        /// With isOnlyAdditional set but no Sender, this falls through to the Receiver value
        /// instead of returning 0.
        /// </summary>
        public static double GetOptionalMagnitude(this Shipment aa, bool isOnlyAdditional = false)
        {
            if (aa == null) return 0;
            if (isOnlyAdditional && aa.Sender != null) return SectionExtensions.ConvertedValueToDouble(aa.Sender);
            if (aa.Receiver != null) return SectionExtensions.ConvertedValueToDouble(aa.Receiver);
            return 0;
        }


        public static List<Record> ExpandToRecords(this Curve2 aa)
        {
            return ShapeConversions.ToUnits(GeometryExtensions2.DiscretizeDynamic(aa, 0.000001, 100));
        }

        public static List<Record> ExpandAllToRecords(this List<Curve2> aa)
        {
            List<Record> rs = new List<Record>();
            foreach (Curve2 temp in aa) rs.AddRange(temp.ExpandToRecords());
            return rs;
        }
        public static List<LineSegment> GetPoints(this Record aa)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullRecordPointsText());
                return null;
            }
            return GeometryExtensions3.ToPeriods(GeometryExtensions2.DiscretizeDynamic(aa.Details, 0.000001, 100));
        }

        /// <summary>
        /// Returns the angle in degrees between the loop's fitted plane normal and Pose.Forward. It
        /// returns -1 for a null polyline, fewer than three vertices, or a loop that is not closed
        /// or not valid.
        /// </summary>
        public static double ComputeCircleAngle(
            this Polyline aa,
            double tolerance = 0.000001,
            double boundary = 0.000001)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullPolylineText());
                return -1;
            }

            double rst = 0;
            List<Vector3D> lns = GeometryExtensions3.ToVertexList((Contour)aa, tolerance, boundary);
            if (lns.Count < 3 || !GeometryExtensions3.IsClosed2(aa, tolerance) || !GeometryExtensions3.IsValid(aa, tolerance)) return -1;

            // The polyline is smoothed before the plane is fitted, so the vertex check above runs
            // on the unsmoothed shape.
            aa = GeometryExtensions2.Smooth(aa, boundary, 0.000001);
            Pose standardLine = App.Geometry.GeometryExtensions.FitPlane(aa, tolerance);
            // The normal is flipped when needed so the loop reads counter-clockwise around it,
            // which makes the angle independent of the direction the loop was drawn in.
            if (!GeometryExtensions3.IsCounterClockwise((Contour)aa, standardLine.Direction, tolerance)) standardLine.Direction = -standardLine.Direction;

            // Scaling the vector angle gives degrees, which are the units GetInlierArcs checks
            // against 0 and 180.
            rst = GeometryExtensions3.VectorAngle(standardLine.Direction, Pose.Forward.Direction) * 57.295779513082320;

            return rst;
        }

        /// <summary>
        /// Takes a feasible point inside the peak outline of the orders and raises its Z by half
        /// the largest ComputeDistance among them. For distances 0.2 and 0.5, Z rises by 0.25.
        /// </summary>
        public static Vector3D ComputeEnvelope(this List<Order> aa)
        {
            Polyline profileCurve = FindPeakSolution(aa, 0.000001);
            Vector3D rect = GeometryExtensions3.FindFeasiblePoint(profileCurve, false, 0.000001);

            // Starting from 0 means negative distances never lower the point.
            double additional = 0;
            foreach (Order temp in aa) additional = Math.Max(additional, ComputeDistance(temp));
            rect.Z += additional / 2;
            return rect;
        }

        public static double ComputeAngle(
            this Container aa,
            double tolerance = 0.000001,
            double boundary = 0.000001)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullContainerAngleText());
                return -1;
            }

            return aa.ToProfileCurveLoops().ComputeCircleAngle(tolerance, boundary);
        }

        public static List<Vector3D> ComputeEnvelopes(this List<List<Order>> aa)
        {
            List<Vector3D> rects = new List<Vector3D>();
            foreach (List<Order> temp in aa) rects.Add(temp.ComputeEnvelope());
            return rects;
        }

        /// <summary>
        /// Area from Measure times the Contact thickness, plus the summed lengths of the shipments.
        /// A null Contact makes the first term 0, but shipments still count.
        /// </summary>
        public static double ComputeWeight(this Order aa)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullOrderWeightText());
                return 0;
            }

            double rstThick = 0;
            if (aa.Contact != null) rstThick = SectionExtensions.ConvertedValueToDouble(aa.Contact);

            double rstAreaMain = Measure(aa) * rstThick;
            return rstAreaMain + aa.Shipments.Sum(DelegateCache.Instance.ReadLength);
        }

        public static Order FindById(this List<Order> aa, Guid id)
        {
            // Matches on Guid.ToString(), which gives the lowercase hyphenated form, so
            // Description must use that exact text. Returns null when nothing matches.
            return aa.Where(b => b.Description == id.ToString()).FirstOrDefault();
        }

        public static List<Order> CastToEntries(this List<IEntity> aa)
        {
            aa = Cloner.FilterOfType(aa, typeof(Order));
            List<Order> drawBlock = new List<Order>();
            foreach (IEntity l in aa) drawBlock.Add(l as Order);
            return drawBlock;
        }

        /// <summary>
        /// The first list holds orders that pass MatchesReachable. The second holds every order
        /// whose Description is not among the first list's descriptions, so an order that shares a
        /// Description with a matched one is left out of both lists.
        /// </summary>
        public static PairHolder<List<Order>, List<Order>> SplitByAxis(this List<Order> aa, Vector3D axis, bool includeBoundary = false, double tolerance = 0.000001)
        {
            RangeFilter filter = new RangeFilter();
            filter.Reference = axis;
            filter.IncludeBoundary = includeBoundary;
            filter.Tolerance = tolerance;
            List<Order> _aa = aa.Where(filter.MatchesReachable).ToList();
            // _aa is already materialized, so this projection reflects the final first list when
            // NotInExcluded enumerates it.
            filter.ExcludedIds = _aa.Select(l => l.Description);
            List<Order> _bb = aa.Where(filter.NotInExcluded).ToList();
            return new PairHolder<List<Order>, List<Order>>
            {
                First = _aa,
                Second = _bb
            };
        }

        /// <summary>
        /// Truncated integer average of the modes of the first curve link on the first and last
        /// entries: modes 1 and 4 give 5/2 = 2. Returns None on a null or empty list or when either
        /// end lacks a curve.
        /// </summary>
        public static CurveMode GetMidGrade(this EntryList aa)
        {
            if (aa == null || aa.Entries.Count == 0) return CurveMode.None;

            ICurve first = aa.Entries.First().Details.Links.Where(adp => adp is ICurve).FirstOrDefault() as ICurve;
            ICurve last = aa.Entries.Last().Details.Links.Where(adp => adp is ICurve).FirstOrDefault() as ICurve;

            if (first == null || last == null) return CurveMode.None;

            int rst = (int)first.Mode + (int)last.Mode;
            return (CurveMode)(rst / 2);
        }

        /// <summary>
        /// Only the first curve link counts. Levels 0 to 5 map to 0.04 per level, and any other
        /// mode gives 0.
        /// </summary>
        public static double GetBandAngle(this Node aa)
        {
            if (aa == null) return 0;

            ICurve first = aa.Links.Where(adp => adp is ICurve).FirstOrDefault() as ICurve;
            if (first == null) return 0;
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

        /// <summary>
        /// Returns -1 for a null sample and 0 when the sample's details have no curve link.
        /// Otherwise it divides Weight by that curve's Bias.
        /// </summary>
        public static double GetRatio(this Sample aa)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullSampleText());
                return -1;
            }

            ICurve rq = aa.Details.Links.Where(child => child is ICurve).FirstOrDefault() as ICurve;
            if (rq == null) return 0;
            return aa.Weight / rq.Bias;
        }

        /// <summary>
        /// Keeps the pieces of the container outline that touch both extreme heights exactly once
        /// each. Outlines whose angle is within angleTolerance of 0 or 180 are rejected with an
        /// alert.
        /// </summary>
        public static List<Curve2> GetInlierArcs(this Container aa, double tolerance = 0.000001, double boundary = 0.000001, double angleTolerance = 0.000001)
        {
            if (aa == null) return null;
            // compute direction.
            double theta = aa.ComputeAngle(tolerance, boundary);
            // A -1 result from ComputeAngle falls outside both windows and continues to the steps
            // below.
            if ((theta >= 0.0 - angleTolerance && theta <= 0.0 + angleTolerance)
                || (theta >= 180.0 - angleTolerance && theta <= 180.0 + angleTolerance))
            {
                Logger.Alert(StringTable.AxisAlignedText());
                return null;
            }

            Polyline ccol = aa.ToProfileCurveLoops();
            if (ccol == null) return null;

            ArcBuilder sides = new ArcBuilder();
            // FirstValue is the highest Z in the sampled points. SecondValue is the maximum of the
            // ReadNegativeZ projection over the same points.
            sides.FirstValue = GeometryExtensions3.SamplePoints(ccol).Select(DelegateCache.Instance.ReadZ).Max();
            sides.SecondValue = GeometryExtensions3.SamplePoints(ccol).Select(DelegateCache.Instance.ReadNegativeZ).Max();

            List<Curve2> rstLineToLine = new List<Curve2>();
            // The outline is split at its own vertices, and each piece is then tested on its own.
            foreach (Curve2 temp in GeometryExtensions2.SplitAtIntersections(ccol, GeometryExtensions3.ToVertexList((Contour)ccol, 0.000001, 0.000001), 0.000001))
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
            aa = Cloner.FilterOfType(aa, typeof(Document2));
            List<Document2> drawRoot = new List<Document2>();
            foreach (IEntity l in aa) drawRoot.Add(l as Document2);
            return drawRoot;
        }

        /// <summary>
        /// Documents are upcast to containers so FilterByType can keep only TextFields ones.
        /// HasTitle then applies the title match, and the survivors are cast back to documents.
        /// </summary>
        public static List<Document2> FilterByLabel(this List<Document2> aa, string title)
        {
            LabelFilter filter = new LabelFilter();
            filter.TitleName = title;
            List<Container> containers = new List<Container>();
            foreach (Document2 l in aa) containers.Add(l);
            containers = FilterByType(containers, typeof(TextFields));
            containers = containers.Where(filter.HasTitle).ToList();

            List<Document2> drawRoot = new List<Document2>();
            foreach (Container l in containers) drawRoot.Add(l as Document2);
            return drawRoot;
        }
    }
}
