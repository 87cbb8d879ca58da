using Autodesk.Revit.DB;
using GeometryModel;

namespace ElementHelpers
{
    public static partial class VectorConverter
    {

        /// <summary>An engine line as a host line between its end points.</summary>
        public static Line ToRevit(GeometryCurve line) => Line.CreateBound(ToXyz(line.GetStart()), ToXyz(line.GetEnd()));
    }
}
