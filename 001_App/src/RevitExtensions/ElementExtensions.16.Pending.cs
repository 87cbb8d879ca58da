// Members of ElementExtensions.16.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;
using Geometry;
using Preferences;
using Resources;
using Diagnostics;
using App.Curves;
using App.Contracts3;
using Models5;
using Geometry.Sections;
using Mapping;
using Shared.Codes;
using App.Graph2;
using App.Geometry;
using App.Records;
using App.Conditions;
using Options;
using Model.Offsets;
using BaseOptions = Preferences.BaseOptions;
using Geometry.Spline;
using Curve2 = Geometry.Curve2; // App.Curves holds a rate curve of that name
using ObjectExtensions = App.Conditions.ObjectExtensions; // EvaluateCondition
using Extensions;
using ModelExtensions = Mapping.ModelExtensions; // Extensions holds another ModelExtensions (EnsureRoot is Mapping's)

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {

        public static CurveBand GetOrCreatePipeModel(this Pipe revitPipe, ConfigRoot root = null, Dictionary<string, List<IEntity>> cache = null)
        {
            root = ModelExtensions.EnsureRoot(root);

            string itemId = string.Format(StringTable.Text1745(), revitPipe.Id);
            // Cached models are keyed by the formatted pipe id, so a second call for the same pipe
            // returns the first model even if the pipe has since changed. When cache is null this
            // relies on GetSingleElementByKey and AddCachedItem accepting null.
            CurveBand p = cache.GetSingleElementByKey<CurveBand>(itemId);
            if (p != null) return p;

            INodeInfo size = revitPipe.GetConnectorSize(root);
            // The begin offset is read from the END level offset and the end offset from the START
            // one. Both fall back to 0 when the parameter yields NaN.
            double beginOffset = revitPipe.GetDoubleBuiltInParameter(BuiltInParameter.RBS_END_LEVEL_OFFSET_PARAM, true);
            if (double.IsNaN(beginOffset)) beginOffset = 0;
            double endOffset = revitPipe.GetDoubleBuiltInParameter(BuiltInParameter.RBS_START_LEVEL_OFFSET_PARAM, true);
            if (double.IsNaN(endOffset)) endOffset = 0;

            // The size is cast directly to TwoValueSet. If GetConnectorSize returns another
            // INodeInfo or null, the cast throws or passes null on.
            ControlFrame frame = FeatureFactory.CreateFrame((TwoValueSet)size, beginOffset, endOffset);

            OffsetOptions a = ElementConverters.ToPipeSegmentData(revitPipe.PipeSegment, root, cache);
            Node curve = new Node() { Description = revitPipe.GetStringBuiltInParameter(BuiltInParameter.RBS_CALCULATED_SIZE) };
            if (a != null) curve.Links.Add((Element2)a);

            p = FeatureFactory.CreateArcRecord(frame, null, null, StringTable.Text010());
            p.Description = revitPipe.Name;
            p.Start = curve;

            PointTransforms.AddCachedItem(cache, itemId, p);

            return p;
        }

        public static INodeInfo GetConnectorSize(this Duct duct, ConfigRoot root = null)
        {
            root = ModelExtensions.EnsureRoot(root);

            var profileType = duct.GetConnectorProfileType(root);

            switch (profileType)
            {
                case ConnectorProfileType.Round:

                    double diameterOD = ElementConverters.ConvertToInternal(duct.Diameter, SpecTypeId.DuctSize);
                    // A fixed wall thickness is used for every duct. Round sections have no
                    // separate inner diameter.
                    double thickness = 0.001519;
                    return SectionFactory.CreateHalfCircle(diameterOD, thickness);

                case ConnectorProfileType.Rectangular:

                    double height = ElementConverters.ConvertToInternal(duct.Height, SpecTypeId.DuctSize);
                    double width = ElementConverters.ConvertToInternal(duct.Width, SpecTypeId.DuctSize);
                    double thicknessR = 0.001519;
                    double insideDiameterR = 0;
                    double outsideDiameterR = 0;

                    return SectionFactory.CreateChannelSection(height, width, thicknessR, insideDiameterR, outsideDiameterR);

                // Oval profiles are not modelled; they are logged with the duct id and give null.
                case ConnectorProfileType.Oval:
                    Logger.Error(StringTable.Text1746() + duct.Id);
                    return null;
            }
            return null;
        }

        public static INodeInfo GetConnectorSize(this CableTray cableTray, ConfigRoot root = null)
        {
            root = ModelExtensions.EnsureRoot(root);

            double height = ElementConverters.ConvertToInternal(cableTray.Height, SpecTypeId.CableTraySize);
            double width = ElementConverters.ConvertToInternal(cableTray.Width, SpecTypeId.CableTraySize);
            double thickness = 0.001519;
            double insideDiameter = 0;
            double outsideDiameter = 0;

            return SectionFactory.CreateChannelSection(height, width, thickness, insideDiameter, outsideDiameter);
        }

        public static INodeInfo GetConnectorSize(this Pipe pipe, ConfigRoot root = null)
        {
            root = ModelExtensions.EnsureRoot(root);

            double diameterOD = ElementConverters.ConvertToInternal(pipe.Diameter, SpecTypeId.PipeSize);
            double outsideDiameter = pipe.GetDoubleBuiltInParameter(BuiltInParameter.RBS_PIPE_OUTER_DIAMETER, true);
            double insideDiameter = pipe.GetDoubleBuiltInParameter(BuiltInParameter.RBS_PIPE_INNER_DIAM_PARAM, true);
            // Wall thickness is half the difference between outer and inner diameter. For example,
            // OD 0.12 and ID 0.10 give 0.01.
            double thickness = (outsideDiameter - insideDiameter) / 2;

            return SectionFactory.CreateHalfCircle(diameterOD, thickness);
        }

        public static INodeInfo GetConnectorSize(this Wire wireLink, ConfigRoot root = null)
        {
            root = ModelExtensions.EnsureRoot(root);

            double diameterOD = ElementConverters.ConvertToInternal(wireLink.Diameter, SpecTypeId.WireDiameter);
            // Wires are modelled as solid sections with zero wall thickness.
            double thickness = 0;

            return SectionFactory.CreateHalfCircle(diameterOD, thickness);
        }

    }
}
