/*
 * Creates shape-related values and the SessionState wires built on the model factories. Small
 * helpers turn integers into Stage or Lane values and wrap them, or fixed sizes, into Orientation,
 * ModeSetting and Statistics objects. CreateWire builds a profile (an ellipse by default), checks
 * it, and places it in the frame derived from a target point and a band vector.
 */
using System;
using System.Collections.Generic;
using Diagnostics;
using StateHolders;
using App.Geometry;
using Geometry;
using Geometry2;
using App.Factories;
using Resources;

namespace App.Routing.Sections
{
    public static class ShapeFactory
    {
        public static NodeCollection CloneWireGroup(NodeCollection srcLineW)
        {
            NodeCollection newLineW = Cloner.DeepClone<NodeCollection>(srcLineW);
            return newLineW;
        }



        public static Stage ToShapeKind(int x)
        {
            int lengthT = Enum.GetNames(typeof(Stage)).Length;
            // Only indices 0 to the name count minus 2 are kept, and anything larger becomes 0:
            // with five Stage names, 3 stays 3 while 4 or 9 become 0. Negative values are not
            // clamped and are cast unchanged.
            if (x > lengthT - 2) x = 0;

            Stage R = (Stage)x;
            return R;
        }


        public static Orientation CreateShapeParameters(Stage kind, double width = 0.09)
        {
            return new Orientation { Kind = kind, Width = width };
        }

        public static ModeSetting CreateShapeConfig(Lane lane)
        {
            return new ModeSetting { Mode = lane };
        }

        public static Lane ToShapeStyle(int x)
        {
            int lengthT = Enum.GetNames(typeof(Lane)).Length;
            // Uses the same range rule as ToShapeKind, applied to the Lane names.
            if (x > lengthT - 2) x = 0;

            Lane R = (Lane)x;
            return R;
        }


        /// <summary>
        /// Every field scales linearly with size; size 2 gives Deviation and Mean 2, Minimum 2.4,
        /// Maximum 0.3, Offset 0.8 and Spread 2.8. A call with one positional number binds here
        /// rather than to the overload below, since this overload needs no defaults filled in.
        /// </summary>
        public static Statistics CreateShapeOptions(double size = 1)
        {
            return new Statistics
            {
                Deviation = 1 * size,
                Mean = 1 * size,
                Minimum = 1.2 * size,
                Maximum = 0.15 * size,
                Offset = 0.4 * size,
                Spread = 1.4 * size
            };
        }


        /// <summary>
        /// At its defaults this matches the overload above at size 1, except that Deviation and
        /// Mean are 1.1 instead of 1. The names cross over: sizeDiagonal fills Minimum and
        /// sizeBrace fills Maximum.
        /// </summary>
        public static Statistics CreateShapeOptions(
            double angleBrace = 1.1,
            double angleTick = 1.1,
            double sizeBrace = 0.15,
            double sizeDiagonal = 1.2,
            double sizeHorizon = 0.4,
            double sizeVert = 1.4)
        {
            return new Statistics
            {
                Deviation = angleBrace,
                Mean = angleTick,
                Minimum = sizeDiagonal,
                Maximum = sizeBrace,
                Offset = sizeHorizon,
                Spread = sizeVert
            };
        }



        public static SessionState CreateWire(Vector3D A, Vector3 B, Polyline pt = null, double rX = 0.11, double rY = 0.078)
        {
            // A null anchor, whichever it is, is reported through ReportIfNull with the same
            // message and parameter name, and the method returns null.
            if (GeometryExtensions3.ReportIfNull(A, StringTable.Text010(), StringTable.AnchorParamName()) || GeometryExtensions3.ReportIfNull(B, StringTable.Text010(), StringTable.AnchorParamName()))
                return null;

            // Without a supplied profile, 17 points at 22.5 degree steps run from 0 to 360
            // degrees, so the last repeats the first up to rounding. x uses rY with cosine and y
            // uses rX with sine, so at the defaults i = 0 gives (0.078, 0, 0) and i = 4 gives
            // about (0, 0.11, 0).
            if (pt == null)
            {
                var plist = new List<Vector3D>();
                double ByDegree = Math.PI * 22.5 / 180;
                for (int i = 0; i <= 16; i++)
                {
                    double d2 = rY * Math.Cos(ByDegree * i);
                    double d1 = rX * Math.Sin(ByDegree * i);
                    plist.Add(GeometryFactory.CreatePoint(d2, d1, 0));
                }

                pt = GeometryFactory.CreatePointChain(plist);
            }

            // Both supplied and generated profiles must pass these checks at tolerance 1e-6;
            // otherwise a warning is logged and null is returned.
            if (!GeometryExtensions3.IsValid(pt, 1e-6) || !GeometryExtensions3.IsClosed2(pt, 1e-6))
            {
                Logger.Warn(StringTable.InvalidPolylineMessage());
                return null;
            }

            var obj = new SessionState
            {
                Primary = ModelFactory.CreateScenarioSpec(A, B),
            };

            // Primary must be set first because ToPolyline reads Primary.Channel; the frame's
            // matrix then moves the profile into Secondary.
            var mcs = obj.ToPolyline();
            Matrix4x4 ocs = GeometryFactory.FrameToMatrix(mcs);
            obj.Secondary = GeometryExtensions2.TransformBy(pt, ocs);
            return obj;
        }
    }
}
