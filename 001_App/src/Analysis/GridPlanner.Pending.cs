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
    public static partial class GridPlanner
    {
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
                    Vector3 iSBoundaryAlignVector = GeometryExtensions3.StartPoint(lH_SpatialPlane_FacelineS_Contain_Projected) - GeometryExtensions3.GetValue(lH_SpatialPlane_FacelineS_Contain_Projected);
                    iSBoundaryAlignVector = GeometryExtensions2.Normalize(iSBoundaryAlignVector);
                    iSBoundaryAlignVector = iSBoundaryAlignVector * (d.Longitude / 2);

                    Vector3D lnCorner_One = GeometryExtensions2.Translate(Cloner.DeepClone(lnFacelineCenterStartPt), iSBoundaryAlignVector);
                    Vector3D lnCorner_Two = GeometryExtensions2.Translate(Cloner.DeepClone(lnFacelineCenterStartPt), -iSBoundaryAlignVector);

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
