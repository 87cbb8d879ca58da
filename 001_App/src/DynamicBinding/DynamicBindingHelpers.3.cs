using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using App.Contracts3;
using App.Models3;
using App.Quoting;
using App.Ranges;
using Diagnostics;
using Drawing;
using Geometry;
using Geometry.Sections;
using Records4;
using Resources;
using Placement = Drawing.Placement;

namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {

        private static Vector3 ReportUnsupportedTravel(this IFilled filled)
        {
            Logger.Warning(StringTable.UnsupportedTravelMessage() + filled.GetType().Name);
            return null;
        }

        private static Vector3 ComputeTravelTime(this Catalog2 catalog)
        {
            return ShapeExtensions.GetDirection(catalog);
        }

        /// <summary>
        /// Returns the end of the record that is not the given route.
        /// </summary>
        public static Route GetOppositeEnd(this DataRecord record, Route route)
        {
            if (Validate(record, StringTable.Text010(), StringTable.OppositeEndSource()) || Validate(route, StringTable.Text010(), StringTable.OppositeEndSource()))
                return null;

            // The secondary end is checked first, so if both ends carry the route's id the primary
            // end is returned.
            if (record.SecondaryKey.UniqueId == route.UniqueId)
                return record.PrimaryKey;

            if (record.PrimaryKey.UniqueId == route.UniqueId)
                return record.SecondaryKey;

            // A route that matches neither end is logged as an error and gives null.
            Logger.Error(StringTable.OppositeEndMismatch());
            return null;
        }

        /// <summary>
        /// Offsets every base point along the direction by its value, joins each pair and chains the offset points.
        /// </summary>
        private static List<Curve2> BuildBandPolygon(Vector3 direction, List<Vector3D> basePoints, List<double> values)
        {
            List<Vector3D> offsetPoints = new List<Vector3D>();
            // values must have at least as many entries as basePoints, because both are indexed
            // together.
            for (int index = 0; index < basePoints.Count; index++)
                offsetPoints.Add(basePoints[index] + direction * values[index]);

            List<Curve2> curves = new List<Curve2>();
            for (int index = 0; index < basePoints.Count; index++)
                curves.Add(GeometryFactory.CreateSegment(basePoints[index], offsetPoints[index]));

            // One segment joins each base point to its offset point, then a single chain runs
            // through all offset points. For k results that gives k + 1 curves per component.
            curves.Add(GeometryFactory.CreatePointChain(offsetPoints));
            return curves;
        }

        private static List<Vector3D> ReportUnsupportedPoints(this IFilled filled)
        {
            Logger.Warning(StringTable.UnsupportedPointsPrefix() + filled.GetType().Name + StringTable.UnsupportedPointsSuffix());
            // An empty list, not null, signals an unsupported type here.
            return new List<Vector3D>();
        }


        public static List<Curve2> GetLineFeatures(this Placement placement, double offset, List<Curve2> curves, List<Curve2> openings = null)
        {
            if (Validate((IDimensioned)placement, StringTable.Text010(), StringTable.FeaturesSource()) || curves.Any(curve => curve == null))
                return null;

            return ShapeExtensions.OffsetEdgesDynamic(placement.Anchor, curves, openings, offset);
        }
            /// <summary>
        /// Resolves the direction of a filled item according to its runtime type.
        /// </summary>
        public static Vector3 ToDuration(this IFilled filled)
        {
            // Validate returns true for unusable input, and the method then returns null.
            if (Validate(filled, StringTable.Text010(), nameof(ToDuration)))
                return null;

            switch (filled)
            {
                case DataRecord record:
                    return ToAngle(record);
                case Catalog2 catalog:
                    return ComputeTravelTime(catalog);
                default:
                    return ReportUnsupportedTravel(filled);
            }
        }
    }
}
