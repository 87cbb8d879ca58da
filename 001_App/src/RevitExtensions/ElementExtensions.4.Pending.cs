// Members of ElementExtensions.4.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Mechanical;
using Mapping; // the using line named AngleUtils, declared nowhere (EnsureRoot, MetadataExtensions)
using App.Curves;
using Geometry.Spline;
using System;
using System.Collections.Generic;
using System.Linq;
using ToleranceModel = Options;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {

        public static ControlFrame GetDuctInfo(this Duct ba, ToleranceModel.ConfigRoot bb = null)
        {
            // The tolerance root is resolved here so the same one is passed to the connector
            // lookup.
            bb = ModelExtensions.EnsureRoot(bb);
            INodeInfo bc = GetConnectorSize(ba, bb);
            Double d1 = GetDoubleBuiltInParameter(ba, BuiltInParameter.RBS_CURVE_WIDTH_PARAM, true);
            // Missing width or height is read as zero, for example on round ducts.
            if (Double.IsNaN(d1)) d1 = 0;
            Double d2 = GetDoubleBuiltInParameter(ba, BuiltInParameter.RBS_CURVE_HEIGHT_PARAM, true);
            if (Double.IsNaN(d2)) d2 = 0;
            if (bc == null) return null;
            return Extensions.FeatureFactory.xcafb1e8240b18c47((dynamic)bc, d1, d2);
        }

        public static CurveSegment CalculateDuctResult(this Duct ba, ToleranceModel.ConfigRoot bb = null)
        {
            bb = ModelExtensions.EnsureRoot(bb);
            ControlFrame oe = ba.GetDuctInfo(bb);
            return Extensions.FeatureFactory.CreateAnnotatedSegment(oe, null, null, null, Resources.StringTable.Text010());
        }
    }
}
