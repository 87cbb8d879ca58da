using Autodesk.Revit.DB;
using GeometryModel;

namespace ElementHelpers
{
    public static partial class VectorConverter
    {

        public static Line ToLine(this GeometryCurve line) => ToRevit(line);
    }
}
