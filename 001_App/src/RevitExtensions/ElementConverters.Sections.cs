// The lambda of ElementConverters.GetFamilyInstanceParts.
using Autodesk.Revit.DB;
using Curve2 = Geometry.Curve2;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        private sealed partial class DelegateCache
        {
            /// <summary>An analytical stick curve of the host as a model curve.</summary>
            internal Curve2 ConvertCurveC2(Curve curve) => curve.ToCurveData();
        }
    }
}
