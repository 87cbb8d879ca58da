using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Geometry;
using Geometry.Sections;
using App.Geometry;
using Loading;
using Diagnostics;
using App.Graph2;
using Records4;
using Resources;
namespace Valuation
{
    public static partial class ShapeExtensions
    {

        public static IPivotBinding ApplyTransformToSolid(this IPivotBinding binding, Matrix4x4 transform, double tolerance = 1e-6)
        {
            // Anything but a rotation within tolerance is rejected with null before any cloning
            // happens.
            if (transform.IsRotationMatrix(tolerance) is false)
            {
                Logger.Error(StringTable.InvalidTransformMessage());
                return null;
            }

            // The binding is not null-checked here, unlike the placement helpers.
            var result = (IPivotBinding)Cloner.DeepClone(binding);
            result.Pivot = result.Pivot.TransformItem(transform);

            // Only a PriceQuote extent is adjusted; any other extent keeps its cloned value and
            // only a warning is logged.
            if (result.Extent is PriceQuote ytco)
            {
                // The line is read from the original binding, not the result, so the distance is
                // measured along the pivot before it was transformed.
                if (binding.Pivot is LineSegment line)
                {
                    PriceQuote ytcoCloned = Cloner.DeepClone(ytco);
                    // The quote's Amount is taken as a distance along the old line, then replaced
                    // by an angle against the new line, so the stored quantity changes meaning
                    // here.
                    Vector3 crossval = line.PointAtDistance(ytco.Amount);
                    Vector3 crossvalTrns = crossval.TransformVector(transform);

                    // The cast is assumed to hold because the original pivot was a LineSegment
                    // before TransformItem.
                    ytcoCloned.Amount = crossvalTrns.AngleBetween((LineSegment)result.Pivot);
                    result.Extent = ytcoCloned;
                }
                else if (!binding.Pivot.IsValidDynamic(tolerance)) Logger.Warning(string.Format(StringTable.InvalidPivotFormat(), binding.Id));
            }
            else Logger.Warning(string.Format(StringTable.UnsupportedExtentFormat(), binding.Id));

            return result;
        }
    }
}
