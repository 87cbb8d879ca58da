// Members of ElementExtensions.14.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using App.Settings;
using Autodesk.Revit.DB;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using RevitExtensions;
using Routing;
using Shared.Codes;
using RevitElementExtensions = RevitExtensions.ElementExtensions;

namespace App.RebarGeometry
{
    /// These extension methods are used in data structures principally during various collection manipulation steps. 
    /// 
    public static partial class ElementExtensions
    {

        public static List<BoundingBox> ComputeBoundingOutlines(this List<ElementGroup> groups, IExportSettings settings, List<Block2> blocks)
        {
            var collector = new ElementCollector();
            if (!groups.Any())
            {
                return null;
            }

            var points = new List<Vector3D>();
            Pose pose = settings.Profile.Left;
            foreach (ElementGroup group in groups)
            {
                foreach (Element element in group.Elements)
                {
                    if (element.Document.IsLinked)
                    {
                        // A linked element is counted only when its document path has a transform;
                        // otherwise it is skipped without notice. Its box is read with no view and
                        // then moved into host coordinates.
                        if (settings.TransformsByName.TryGetValue(element.Document.PathName, out Transform linkTransform))
                        {
                            BoundingBoxXYZ box = element.get_BoundingBox(null);
                            if (box != null)
                            {
                                Vector3D min = ElementConverters.XyzToPointData(linkTransform.OfPoint(box.Min));
                                Vector3D max = ElementConverters.XyzToPointData(linkTransform.OfPoint(box.Max));
                                points.AddRange(GeometryExtensions.GetBoxCorners(min, max));
                            }
                        }
                    }
                    else
                    {
                        // A host element's box is read in the profile's active view, so it
                        // reflects that view's visibility and crop rather than the full model
                        // extent.
                        BoundingBox bounds = ElementConverters.ToBoundingBoxData(element.get_BoundingBox(settings.Profile.ActiveView));
                        if (bounds != null)
                        {
                            points.AddRange(GeometryExtensions.GetBoxCorners(bounds.Min, bounds.Max));
                        }
                    }
                }
            }

            // Max throws on an empty block list, so at least one block must be passed even when
            // groups is not empty. For example, with a largest scale of 2 the margin is 10 on each
            // axis.
            double scale = blocks.Select(DelegateCache.Instance.MeasureMatrixScale).Max();
            Vector3 margin = new Vector3 { X = scale, Y = scale, Z = scale } * 5d;
            collector.Other = GeometryExtensions3.BoundsOfBoxes(points);
            // The corners are padded outward first and then projected onto the profile plane, so
            // the padding is applied before the depth is flattened.
            Vector3D lower = GeometryExtensions2.ProjectPointOntoPlane(collector.Other.Min - margin, pose);
            Vector3D upper = GeometryExtensions2.ProjectPointOntoPlane(collector.Other.Max + margin, pose);
            collector.Other = GeometryExtensions3.BoundsOfBoxes(new List<Vector3D> { lower, upper });
            return settings.Profile.Rows.Select(collector.ComputeMidpoint).ToList();
        }
}
}
