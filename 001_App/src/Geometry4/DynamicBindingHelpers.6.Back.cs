using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using App.Models3;
using App.Profiles2;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Pricing;
using Records4;
using Resources;
using RangeRecord = Pricing.RangeRecord;
namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {
            private static List<List<Vector3D>> ToEdgeLoops(Catalog2 catalog)
        {
            return new List<List<Vector3D>>()
            {
                GetSampleGrid(catalog),
            };
        }
        private static List<List<Vector3D>> ToEdgeLoops(RecordCollection collection)
        {
            return GetPolygonRings(collection);
        }
        private static List<List<Vector3D>> ConvertToEdgeLoops(IFilled shape)
        {
            List<List<Vector3D>> loops = null;
            // Dynamic dispatch picks the Catalog2 or RecordCollection overload at run time. Other
            // types have no overload here and fail binding.
            loops = ToEdgeLoops((dynamic)shape);
            return loops;
        }
    }
}
