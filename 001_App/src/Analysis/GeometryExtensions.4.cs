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
        public static List<Contact> ToRecordList(this Document2 aa)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullDocumentText());
                return null;
            }

            return GeometryExtensions3.ExpandInstrument(aa.Attributes).Cast<Contact>().ToList();
        }




        public static List<Order> ConvertToEntries(this List<IBindingSet> aa)
        {
            List<Order> newBlks = new List<Order>();

            foreach (IBindingSet o in aa)
            {
                Order blk = new Order();
                blk.Description = o.Name;
                blk.Contact = o.Placement;
                blk.Lines = ExpandAllToRecords(GeometryExtensions3.AsLinkList(o.Root));
                blk.Shipments = ConvertToFeatures(o.Children);
                // Shipments is never left null, so ComputeWeight can sum it without a null check.
                if (blk.Shipments == null) blk.Shipments = new List<Shipment>();
                // PaymentRecord is tested before ReceiptRecord, so a type deriving from both kinds
                // is classed as Payment; anything else is General.
                blk.Priority = o is PaymentRecord ? UnitCode.Payment : o is ReceiptRecord ? UnitCode.Receipt : UnitCode.General;
                newBlks.Add(blk);
            }
            return newBlks;
        }
    }

    public static partial class GeometryExtensions
    {



        public static Polyline ToProfileCurveLoops(this Record aa)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullRecordText());
                return null;
            }

            return GeometryExtensions2.DiscretizeDynamic(aa.Details, 0.000001, 100);
        }

        /// <summary>
        /// Returns null for a null or empty list. Points from all records are merged,
        /// near-duplicates within 1e-6 are collapsed, and the first point is appended again so the
        /// chain is closed. Collapsing first keeps the closing point from being merged away.
        /// </summary>
        public static Polyline ToProfileCurveLoops(this List<Record> aa)
        {
            if (aa == null || aa.Count == 0) return null;
            List<Vector3D> outers = new List<Vector3D>();
            foreach (Record rq in aa) outers.AddRange(GeometryExtensions3.ToPointsDispatch(rq.Details, 0.000001, 0.000001));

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

        public static Polyline ToProfileCurveLoops(this Container aa)
        {
            if (aa == null)
            {
                Logger.Warn(StringTable.NullContainerText());
                return null;
            }

            // The dynamic call picks the most specific ToProfileCurveLoops overload for the
            // runtime type at run time; any type without its own overload lands in the private
            // object overload, which logs the type and returns null.
            return ToProfileCurveLoops((dynamic)aa);
        }

        /// <summary>
        /// Catch-all for the dynamic dispatch above; it is private so callers cannot bind to it at
        /// compile time.
        /// </summary>
        private static Polyline ToProfileCurveLoops(this object aa)
        {
            Logger.Warn(StringTable.UnsupportedTypeText() + aa.GetType());
            return null;
        }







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
                        // With Returns present, the Returns area is weighted by Receiver and the
                        // remaining area, outline minus Returns, by Sender. Without Returns the
                        // whole outline uses Receiver. With no Receiver the result is 0, even if
                        // Sender is set.
                        double _rstSub = GeometryExtensions3.Area((Contour)aa.Returns.ToProfileCurveLoops(), 0.000001);
                        rstMain = _rstSub * SectionExtensions.ConvertKQToDouble(aa.Receiver);

                        if (aa.Sender != null) rstSub = (GeometryExtensions3.Area((Contour)aa.ToProfileCurveLoops(), 0.000001) - _rstSub) * SectionExtensions.ConvertKQToDouble(aa.Sender);
                    }
                    else rstMain = GeometryExtensions3.Area((Contour)aa.ToProfileCurveLoops(), 0.000001) * SectionExtensions.ConvertKQToDouble(aa.Receiver);
                }
                return rstMain + rstSub;
            }
        }




        public static double GetMagnitude(this Order aa)
        {
            if (aa == null || aa.Contact == null) return 0;
            return SectionExtensions.ConvertKQToDouble(aa.Contact);
        }

        public static double GetLargestMagnitude(this Shipment aa)
        {
            // If only one of Receiver and Sender is set, that one is returned; 0 only when both
            // are missing.
            if (aa == null || (aa.Receiver == null && aa.Sender == null)) return 0;
            if (aa.Receiver != null && aa.Sender != null) return Math.Max(SectionExtensions.ConvertKQToDouble(aa.Receiver), SectionExtensions.ConvertKQToDouble(aa.Sender));
            if (aa.Receiver != null) return SectionExtensions.ConvertKQToDouble(aa.Receiver);
            if (aa.Sender != null) return SectionExtensions.ConvertKQToDouble(aa.Sender);
            return 0;
        }

        public static double GetOptionalMagnitude(this Shipment aa, bool isOnlyAdditional = false)
        {
            if (aa == null) return 0;
            // Sender is used only when isOnlyAdditional is set; otherwise, or when Sender is null,
            // the method falls back to Receiver.
            if (isOnlyAdditional && aa.Sender != null) return SectionExtensions.ConvertKQToDouble(aa.Sender);
            if (aa.Receiver != null) return SectionExtensions.ConvertKQToDouble(aa.Receiver);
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
    }
}
