using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using Geometry;
using Geometry.Sections;
using App.Geometry;
using App.Models4;
using App.Results;
using App.Coordinates;
using App.Configuration;
using Model.Nodes;
using Diagnostics;
using Resources;

namespace Analysis
{
    /// <summary>
    /// Grid layout, height collection, panel building and conversion of curve elements into orders.
    /// </summary>
    public static partial class GridPlanner
    {
        /// <summary>
        /// Lays out a regular grid of points inside an outline, skipping points that fall inside any void outline, and returns them as numbered result items.
        /// </summary>
        ///
        /// <param name="c">
        /// (Required) The outer outline.
        /// </param>
        /// 
        /// <param name="d">
        /// (Optional) The void outlines.
        /// DEFAULT: null
        /// </param>
        /// 
        /// <param name="e">
        /// (Optional) The index stored on the result group.
        /// DEFAULT: -1
        /// </param>
        /// 
        /// <param name="f">
        /// (Optional) The description of the result group.
        /// DEFAULT: ""
        /// </param>
        /// 
        /// <param name="g">
        /// (Optional) The grid spacing.
        /// DEFAULT: 0.2
        /// </param>
        /// 
        /// <param name="h">
        /// (Optional) The offset distance applied to the outer outline and the void outlines.
        /// DEFAULT: 0.1
        /// </param>
        /// 
        /// <param name="i">
        /// (Optional) The distance each resulting point is moved along the outline normal.
        /// DEFAULT: 0.765
        /// </param>
        ///
        /// <returns>
        /// The result group holding the grid points, or null if the outline is null.
        /// </returns>
        ///
        public static ResultGroup PlanLayout(this Polyline c, List<Polyline> d = default, int e = -1, string f = "", double g = 0.2, double h = 0.1, double i = 0.765)
        {
            if (c == null)
            {
                Logger.LogError(StringTable.TextNoOutline());
                return null;
            }
            else
            {
                d = d ?? new List<Polyline>();
                if(e == -1) Logger.LogWarning(StringTable.TextNoIndex());
                if (f == StringTable.Text010()) Logger.LogWarning(StringTable.TextNoName());
                Vector3 iSBoundaryAlignVector = GeometryExtensions2.Normalize(GeometryExtensions3.PolygonNormal(c as Contour, 1e-06));
                // The outer outline is offset by -h and each void by +h, so points within roughly
                // h of an edge or an opening are dropped.
                Polyline rvTierFinalPt = GeometryExtensions2.OffsetSideways(c, -h, null, false, 1e-06, 1e-06);
                List<Polyline> listvTierVoidsTempFace = new List<Polyline>();
                foreach (Polyline v in d) listvTierVoidsTempFace.Add(GeometryExtensions2.OffsetSideways(v, h, null, false, 1e-06, 1e-06));

                #region Indicating inner bricks of the tier
                // Fixed up axis; the outline is rotated so its plane normal lines up with this
                // vector, which lets the grid be laid out in X and Y alone.
                Vector3 iS_PTMarkerVector_ZAxisUp__normalized = GeometryFactory.CreateVector(0, 0, 1);
                Pose bsRTLplane_tierFinalPt_ZAxisUp = App.Geometry.GeometryExtensions.FitPlaneDynamic(rvTierFinalPt, 1e-06);
                Vector3 iSRTLplane_tierFinalPt_ZAxisUp_normal = bsRTLplane_tierFinalPt_ZAxisUp.Normal;
                List<Vector3D> lstlnBoundaryCorners_Tier = GeometryExtensions3.ToPointsDispatch(rvTierFinalPt, 1e-06, 1e-06);

                // Rotation pivots on the smallest corner point, so that corner stays fixed while
                // the rest of the outline turns into a horizontal plane.
                Vector3D lnBoundaryCornerCenterPt_Min = lstlnBoundaryCorners_Tier.Min();
                Vector3D lnBoundaryCornerCenterPt_MinTransform = GeometryFactory.CreatePoint(lnBoundaryCornerCenterPt_Min.X, lnBoundaryCornerCenterPt_Min.Y, 0);
                // Vector from that corner down to Z = 0; adding it drops the rotated outline onto
                // the XY plane so the Z of grid points, which is never set, matches the outline.
                Vector3 iSBoundaryCeilingToFloorVector_MinUp = lnBoundaryCornerCenterPt_MinTransform - lnBoundaryCornerCenterPt_Min;

                // The rotation axis is perpendicular to both the plane normal and the up axis. For
                // an outline already horizontal the cross product is zero, so the axis depends on
                // how Normalize handles a zero vector.
                Vector3 iSBoundaryVecWise_TierFinalPt_BoundaryAlignVector = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(iSRTLplane_tierFinalPt_ZAxisUp_normal, iS_PTMarkerVector_ZAxisUp__normalized));
                double dAngleRadVecWise_tierFinalPt_BAV_PTMarkerVector_BAVZAxisAngle = GeometryExtensions3.VectorAngle(iSRTLplane_tierFinalPt_ZAxisUp_normal, iS_PTMarkerVector_ZAxisUp__normalized);
                Matrix4x4 iQPTMarkerLine_tierFinalPt_Min_BAV_PTMarkerVector_ZAxisUp = GeometryFactory.RotationAboutAxis(lstlnBoundaryCorners_Tier.Min(), iSBoundaryVecWise_TierFinalPt_BoundaryAlignVector, dAngleRadVecWise_tierFinalPt_BAV_PTMarkerVector_BAVZAxisAngle);

                Polyline rvTierFinalPt_WithLine = GeometryExtensions2.Translate(GeometryExtensions2.TransformBy(rvTierFinalPt, iQPTMarkerLine_tierFinalPt_Min_BAV_PTMarkerVector_ZAxisUp), iSBoundaryCeilingToFloorVector_MinUp);
                List<Polyline> lstvTierFinalPt_WithLineVoids = new List<Polyline>();
                // Voids get the same rotation and shift as the outline so containment tests
                // compare shapes in one frame.
                foreach (Polyline v in listvTierVoidsTempFace) lstvTierFinalPt_WithLineVoids.Add(GeometryExtensions2.Translate(GeometryExtensions2.TransformBy(v, iQPTMarkerLine_tierFinalPt_Min_BAV_PTMarkerVector_ZAxisUp), iSBoundaryCeilingToFloorVector_MinUp));
            
                List<Vector3D> pointsTierFace = GeometryExtensions3.ToPointsDispatch(rvTierFinalPt_WithLine, 1e-06, 1e-06);
                List<double> listX_Face = pointsTierFace.Select(p => p.X).ToList();
                List<double> listY_Face = pointsTierFace.Select(p => p.Y).ToList();
                // Boundaries for the grid
                double dGridWidth = Math.Round((listX_Face.Max() - listX_Face.Min()) / g);
                double dGridHeight = Math.Round((listY_Face.Max() - listY_Face.Min()) / g);

                List<Vector3D> pointsInsideFace = new List<Vector3D>();
                for (int x = 0; x < dGridWidth; x++)
                {
                    for (int y = 0; y < dGridHeight; y++)
                    {
                        // Points sit at cell centres, half a spacing in from the minimum corner:
                        // with a minimum of 0 and g = 0.2 the first X values are 0.1, 0.3 and 0.5.
                        pointsInsideFace.Add(new Vector3D { X = listX_Face.Min() + x * g + 0.5 * g, Y = listY_Face.Min() + y * g + 0.5 * g });
                    }
                }

                List<Vector3D> validPts = new List<Vector3D>();
                foreach (var point in pointsInsideFace)
                {
                    // A point inside any void is skipped, even if it also lies inside the outer
                    // outline.
                    var pFaceContainPt = lstvTierFinalPt_WithLineVoids.Where(v => GeometryExtensions3.IsWithinRegion(v, new List<Vector3D>() { point }, true, 1e-06)).FirstOrDefault();
                    if (pFaceContainPt == null)
                    {
                        if (GeometryExtensions3.IsWithinRegion(rvTierFinalPt_WithLine, new List<Vector3D>() { point }, true, 1e-06)) validPts.Add(point);
                    }
                }
                List<Vector3D> listlnResults = new List<Vector3D>();

                foreach (Vector3D lnPoint_boundary in validPts)
                {
                    // Each kept point undoes the drop to Z = 0, then the rotation, returning it to
                    // the outline's own plane, and is then pushed i along the normal of the
                    // original outline.
                    listlnResults.Add(GeometryExtensions2.TranslateBy(GeometryExtensions2.TransformBy(GeometryExtensions2.TranslateBy(lnPoint_boundary, GeometryExtensions2.NegateVector(iSBoundaryCeilingToFloorVector_MinUp)), GeometryExtensions2.Inverse(iQPTMarkerLine_tierFinalPt_Min_BAV_PTMarkerVector_ZAxisUp)), iSBoundaryAlignVector * i));
                }
                List<ResultItem> listPTMarkerSlots = new List<ResultItem>();
                // Ranks start at 1 and follow the x-then-y order in which the points were
                // generated.
                for (int i1 = 0; i1 < listlnResults.Count; i1++) listPTMarkerSlots.Add(new ResultItem { Source = listlnResults[i1], Rank = i1 + 1 });

                // The group keeps the original outline c and the caller's voids d, not the offset
                // or rotated copies used for the layout.
                ResultGroup nIiTierResult = new ResultGroup(c, new ReadOnlyCollection<Polyline>(d), new ReadOnlyCollection<ResultItem>(listPTMarkerSlots), e);
                nIiTierResult.Description = f;
                return nIiTierResult;
                #endregion
            }
        }

        /// <summary>
        /// Converts an element to an order whose lines come from the element's merged curves and whose shipments come from its segments.
        /// </summary>
        ///
        /// <param name="c">
        /// (Required) The element to be converted.
        /// </param>
        ///
        /// <param name="d">
        /// (Optional) The note stored on the order; a new identifier is used when none is given.
        /// DEFAULT: null
        /// </param>
        /// 
        /// <param name="e">
        /// (Optional) The epsilon value used for floating-point comparisons.
        /// DEFAULT: 0.000001
        /// </param>
        /// 
        /// <param name="f">
        /// (Optional) The priority of the order.
        /// DEFAULT: UnitCode.Standard
        /// </param>
        ///
        /// <returns>
        /// The order, or null if the element is a sample set.
        /// </returns>
        ///
        public static Order ToSection(this Element2 c, string d = default, double e = 0.000001, UnitCode f = UnitCode.Standard)
        {
            // Exact type check; a subclass of SampleSet is not caught here.
            if (c.GetType() == typeof(SampleSet))
            {
                Logger.LogError(StringTable.TextSampleSetNotSupported());
                return null;
            }
            else
            {
                if (d == default) d = Guid.NewGuid().ToString();
                List<Polyline> listrTier = new List<Polyline>();
                // Each segment is discretised into a shipment marked as Void; an element with no
                // segment list gives an order with no shipments.
                if (GeometryExtensions3.ToSegmentList(c) != null) listrTier = GeometryExtensions3.ToSegmentList(c).Select(n => GeometryExtensions2.DiscretizeDynamic(n, e, 100)).ToList();
                List<Shipment> listnSolids = new List<Shipment>();
                foreach (Polyline r in listrTier) { listnSolids.Add(new Shipment { Items = ShapeConversions.ToUnits(r), Status = UnitRole.Void }); }
                List<Curve2> listGridlines = GeometryExtensions3.AsLinkList(c);
                if (listGridlines == null)
                {
                    // Missing curves are logged and replaced by an empty list, so the order still
                    // gets built with no lines.
                    Logger.LogWarning(StringTable.TextNoCurvesStart() + d + StringTable.TextNoCurvesMiddle() + c.GetType().Name + StringTable.Text166());
                    listGridlines = new List<Curve2>();
                }
                // Curves are discretised, merged into chains, then split into records, so
                // connected curves end up in shared records.
                return new Order() { Lines = ShapeConversions.ToUnits((App.Geometry.GeometryExtensions.MergeChains(listGridlines.Select(n => GeometryExtensions2.DiscretizeDynamic(n, e, 100)).ToList(), 1e-06))), Notes = new List<string> { d }, Shipments = listnSolids, Priority = f };
            }
        }

        /// <summary>
        /// Collects the rounded lowest and highest heights of the targets of a list of nodes as settings.
        /// </summary>
        ///
        /// <param name="c">
        /// (Required) The list of targeted nodes.
        /// </param>
        /// 
        /// <param name="d">
        /// (Optional) The number of decimal places to round to.
        /// DEFAULT: 6
        /// </param>
        /// 
        /// <param name="e">
        /// (Optional) The epsilon value used for floating-point comparisons.
        /// DEFAULT: 0.000001
        /// </param>
        ///
        /// <returns>
        /// A list of settings holding the lowest height of each target, and its highest height when it differs.
        /// </returns>
        ///
        public static List<ValuedSetting> ComputeBounds(List<ITargeted> c, int d = 6, double e = 0.000001)
        {
            // Output is flat, so a target can add one entry or two; callers cannot tell by
            // position which target an entry belongs to.
            List<ValuedSetting> ListTempResult = new List<ValuedSetting>();
            foreach (ITargeted n in c)
            {
                Polyline rTemp = GeometryExtensions2.DiscretizeDynamic(n.Target, e, 100);
                // The name dYTop holds the minimum Y and dYBottom the maximum; the order of
                // entries is lowest first.
                double dYTop = GeometryExtensions.GetMinY(rTemp, d);
                double dYBottom = GeometryExtensions.GetMaxY(rTemp, d);
                ListTempResult.Add(SectionFactory.CreateDimension(Math.Round(dYTop, d)));
                // The highest value is added only when it differs from the lowest, so a flat
                // target adds a single entry.
                if (dYTop != dYBottom) ListTempResult.Add(SectionFactory.CreateDimension(Math.Round(dYBottom, d)));
            }
            return ListTempResult;
        }

        /// <summary>
        /// Builds a rectangular panel outline at a point, aligned with the nearest edge of the order that contains the point.
        /// </summary>
        ///
        /// <param name="c">
        /// (Required) The base point of the panel.
        /// </param>
        ///
        /// <param name="d">
        /// (Required) The coordinates giving the panel's offset, height, width, description and status.
        /// </param>
        ///
        /// <param name="e">
        /// (Required) The list of orders searched for the one containing the point.
        /// </param>
        ///
        /// <param name="f">
        /// (Optional) The epsilon value used for floating-point comparisons.
        /// DEFAULT: 0.000001
        /// </param>
        ///
        /// <returns>
        /// The shipment holding the panel outline, or null if no order contains the point or an input is null.
        /// </returns>
        ///
        public static Shipment BuildPanel(Vector3D c, Coordinates2 d, List<Order> e, double f = 0.000001)
        {
            // A point equal to the default value is treated as missing, so a real point at that
            // value is also rejected.
            if (c == default) { Logger.LogError(StringTable.TextNoPoint()); return null; }
            else if (d == null) { Logger.LogError(StringTable.TextNoCoordinates()); return null; }
            else if (e == null) { Logger.LogError(StringTable.TextNoOrders()); return null; }
            else
            {
                Vector3D lnStartPoint = Cloner.DeepClone(c);
                lnStartPoint.Z = lnStartPoint.Z + d.Altitude;
                // The containment test uses a point raised by Altitude plus half of Latitude, the
                // middle of the panel's height.
                lnStartPoint.Z = lnStartPoint.Z + d.Latitude / 2;
                // Select the first order that contains the raised start point.
                Order shSpacialPlane_FacelineStartPoint_Contain = e.Where(n => GeometryExtensions.IntersectsPlane(n, lnStartPoint, false, f)).FirstOrDefault();
                if (shSpacialPlane_FacelineStartPoint_Contain == null) return null;
                else
                {
                    // The panel itself starts at the base raised only by Altitude; its lower
                    // corners sit at this height.
                    Vector3D lnFacelineCenterStartPt = Cloner.DeepClone(c);
                    lnFacelineCenterStartPt.Z = lnFacelineCenterStartPt.Z + d.Altitude;
                    Curve2 lH_SpatialPlane_FacelineS_Contain_Projected = GeometryExtensions.FindNearestEdge(shSpacialPlane_FacelineStartPoint_Contain, 1e-06, 1e-06, 1e-06);

                    // The direction between the nearest edge's start point and the edge's value is
                    // normalised, then scaled to half the Longitude, so the two corners lie
                    // Longitude apart along that edge, centred on the point.
                    Vector3 iSBoundaryAlignVector = GeometryExtensions3.EndPoint(lH_SpatialPlane_FacelineS_Contain_Projected) - GeometryExtensions3.GetValue(lH_SpatialPlane_FacelineS_Contain_Projected);
                    iSBoundaryAlignVector = GeometryExtensions2.Normalize(iSBoundaryAlignVector);
                    iSBoundaryAlignVector = iSBoundaryAlignVector * (d.Longitude / 2);

                    Vector3D lnCorner_One = GeometryExtensions2.TranslateBy(Cloner.DeepClone(lnFacelineCenterStartPt), iSBoundaryAlignVector);
                    Vector3D lnCorner_Two = GeometryExtensions2.TranslateBy(Cloner.DeepClone(lnFacelineCenterStartPt), -iSBoundaryAlignVector);

                    Vector3D _lnFaceLine_Line_Max = Cloner.DeepClone(lnCorner_One);
                    // Upper corners are the lower ones raised by the full Latitude, giving a panel
                    // Latitude high.
                    _lnFaceLine_Line_Max.Z += d.Latitude;
                    Vector3D _lnFaceLine_Line_Min = Cloner.DeepClone(lnCorner_Two);
                    _lnFaceLine_Line_Min.Z += d.Latitude;

                    // The first corner is repeated at the end so the outline is closed:
                    // upper-first, upper-second, lower-second, lower-first, back to start.
                    List<Vector3D> ListPolylineSpherePt = new List<Vector3D>() { _lnFaceLine_Line_Max, _lnFaceLine_Line_Min, lnCorner_Two, lnCorner_One, _lnFaceLine_Line_Max };
                    Polyline rArc_Temp = new Polyline() { Corners = ListPolylineSpherePt };

                    return new Shipment() { Items = ShapeConversions.ToUnits(rArc_Temp), Description = d.Description, Status = d.Precision };
                }
            }
        }

        /// <summary>
        /// Converts the knots of a sampled curve to a list of orders.
        /// </summary>
        ///
        /// <param name="c">
        /// (Required) The sampled curve.
        /// </param>
        ///
        /// <param name="d">
        /// (Optional) The note stored on every order; a generated one is used when none is given.
        /// DEFAULT: null
        /// </param>
        /// 
        /// <param name="e">
        /// (Optional) The epsilon value used for floating-point comparisons.
        /// DEFAULT: 0.000001
        /// </param>
        /// 
        /// <param name="f">
        /// (Optional) The first unit code passed to the ring type assignment.
        /// DEFAULT: UnitCode.CheckStartPoint
        /// </param>
        /// 
        /// <param name="g">
        /// (Optional) The second unit code passed to the ring type assignment.
        /// DEFAULT: UnitCode.CheckCount
        /// </param>
        /// 
        /// <param name="h">
        /// (Optional) The third unit code passed to the ring type assignment.
        /// DEFAULT: UnitCode.SingleArcType
        /// </param>
        /// 
        /// <param name="i">
        /// (Optional) The unit code passed to the terminal type assignment.
        /// DEFAULT: UnitCode.SingleLineType
        /// </param>
        /// 
        /// <param name="j">
        /// (Optional) The first unit code passed to the ring size classification.
        /// DEFAULT: UnitCode.EndConnection
        /// </param>
        /// 
        /// <param name="k">
        /// (Optional) The second unit code passed to the ring size classification.
        /// DEFAULT: UnitCode.StartConnection
        /// </param>
        ///
        /// <returns>
        /// The list of orders, or null if the input is null.
        /// </returns>
        ///
        public static List<Order> ToSections(this SampledCurve c, string d = default, double e = 0.000001, UnitCode f = UnitCode.CheckStartPoint, UnitCode g = UnitCode.CheckCount, UnitCode h = UnitCode.SingleArcType, UnitCode i = UnitCode.SingleLineType, UnitCode j = UnitCode.EndConnection, UnitCode k = UnitCode.StartConnection)
        {
            if (c == default)
            {
                Logger.LogError(StringTable.TextNoSampledCurve());
                return null;
            }
            else
            {
                return GridPlanner.ToSections(c.Knots.ToList(), d, e, f, g, h, i, j, k);
            }
        }

        public static List<Order> ToSections(this List<Element2> c, string d = default, double e = 0.000001, UnitCode f = UnitCode.CheckStartPoint, UnitCode g = UnitCode.CheckCount, UnitCode h = UnitCode.SingleArcType, UnitCode i = UnitCode.SingleLineType, UnitCode j = UnitCode.EndConnection, UnitCode k = UnitCode.StartConnection)
        {
            if (c == default)
            {
                Logger.LogError(StringTable.TextNoElements());
                return null;
            }
            else
            {
                // One note is shared by every order from this call, so their sections can be
                // grouped by it later.
                if (d == default) d = StringTable.TextSectionPrefix() + Guid.NewGuid().ToString();
                List<Order> output = new List<Order>();
                // Sample-set elements come back null from ToSection and are dropped here, so the
                // output can be shorter than the input.
                output = c.Select(n => GridPlanner.ToSection(n, d, e)).Where(n => n != null).ToList();
                // These three passes run in this order on the filtered list, each taking the
                // previous result.
                output = MolecularExtensions.AssignRingTypes(output, f, g, h);
                output = MolecularExtensions.AssignTerminalTypes(output, i, UnitCode.SingleLineType);
                output = MolecularExtensions.ClassifyByRingSize(output, j, k);
                return output;
            }
        }
    }
}
