// Members of ElementExtensions.2.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Diagnostics;
using Options;
using Mapping;
using Extensions;
using ModelExtensions = Mapping.ModelExtensions; // Extensions holds another ModelExtensions (EnsureRoot is Mapping's)
using Resources;
using Categorization;
using Shared.Codes;
using App.Contracts3;
using App.Curves;
using App.Graph2;
using App.Model.Records;
using Annotations3;
using Model.Ports;
using Model.Groups;
using Geometry.Spline;
using Text;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {


        public static ControlFrame ConvertCableTray(this CableTray cableTray, ConfigRoot config = null)
        {
            config = ModelExtensions.EnsureRoot(config);

            INodeInfo dimension = cableTray.GetConnectorSize(config);
            if (dimension != null)
            {
                // The size is passed as dynamic, so the overload is picked at run time from the
                // actual type of the size.
                return FeatureFactory.xcafb1e8240b18c47((dynamic)dimension, 0, 0);
            }
            else
            {
                return null;
            }
        }

        public static CurveSample BuildCableTrayDescription(this CableTray cableTray, ConfigRoot config = null)
        {
            config = ModelExtensions.EnsureRoot(config);

            ControlFrame cableTrayWidth = cableTray.ConvertCableTray(config);
            // If the tray has no connector size, the width is null and is passed on as it is.
            return FeatureFactory.CreateSegment(new Node(), cableTrayWidth, StringTable.Text010());
        }
    }
}
