using System.Collections.Generic;
using CurveHelpers;
using GeometryModel;
using ScheduleModel;

namespace ItemOperations
{
    /// <summary>Tests of the document-wide review run (TagExtensions3.TagDocumentElements and its steps).</summary>
    public static partial class Geometry
    {
        /// <summary>The scale of the source.</summary>
        public static double GetScale(ScaleSource source) => source.GetScale();

        /// <summary>True for a side at an end of a linear element (start, end, and both ends).</summary>
        public static bool IsEdgeSide(CategoryKey side) => side == CategoryKey.Start || side == CategoryKey.End || side == CategoryKey.Both || side == CategoryKey.BothStart || side == CategoryKey.BothEnd;

    }
}
