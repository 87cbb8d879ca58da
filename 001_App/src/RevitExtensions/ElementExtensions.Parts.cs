// The member that the column-axis reader (ElementExtensions GetColumnSegment) calls.
using App.Contracts3;
using Autodesk.Revit.DB;
using Options;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// How far a column's axis runs past its base (First) and its top (Second): GetColumnSegment
        /// moves the start back and the end forward along the axis by them. Read, as the framing
        /// member's axis is (GetCurveBasedGeometry), from the start and end extension parameters;
        /// a value that cannot be read counts as no extension.
        /// </summary>
        public static PairHolder<double, double> ComputeCenterlineAnglesAndDistances(this FamilyInstance column, ConfigRoot config = null)
        {
            double start = GetDoubleBuiltInParameter(column, StartExtensionParameter, true);
            double end = GetDoubleBuiltInParameter(column, EndExtensionParameter, true);
            return new PairHolder<double, double> { First = double.IsNaN(start) ? 0 : start, Second = double.IsNaN(end) ? 0 : end };
        }

    }
}
