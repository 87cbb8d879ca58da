using Autodesk.Revit.DB;
using GeometryModel;

namespace ElementHelpers
{
    public static partial class VectorConverter
    {
        /// <summary>The preview helpers' names for <see cref="ToRevit(GeometryCurve)"/>.</summary>
        public static Line GetLine(GeometryCurve line) => ToRevit(line);

        public static Line ToLine(this GeometryCurve line) => ToRevit(line);
    }
}
