using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace ElementHelpers
{
    public static partial class CurveProvider
    {
        /// <summary>
        /// The curves of an element's geometry under the options (solid edges too when asked): part
        /// 001's <c>RevitExtensions.ElementExtensions.GetGeometryCurves</c>, which takes the same
        /// arguments. Null for no element.
        /// </summary>
        public static List<Curve> GetCurves(Element element, Autodesk.Revit.DB.Options options, global::Options.ConfigRoot config, bool includeSolids)
            => RevitExtensions.ElementExtensions.GetGeometryCurves(element, options, config, includeSolids);
    }
}
