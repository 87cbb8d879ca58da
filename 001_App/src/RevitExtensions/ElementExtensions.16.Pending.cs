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

    }
}
