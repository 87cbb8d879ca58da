/*
 * Converts between two model forms: a Group of nodes and index samples becomes one planar Section
 * per sample, and a valid Section with no child sections and a closed boundary becomes a Group
 * holding a single-face mesh. Both methods check their input first and log an error and return
 * null on failure. Each result also takes the source's name, tag and non-empty tag list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Model;
using App.Instruments2;

using Models;
using Chains;

namespace Analysis.Extensions
{
    public static class ModelExtensions
    {
        public static List<Section> ToPlanarFaces(this Group a)
        {
            if (SectionProperties2.ReportIfNull(a, true, true, null, StringTable.GetString1(), StringTable.GroupParameterName())) return null;
            // At least three nodes are required, and at least one sample; either check failing
            // logs and returns null before any geometry is built.
            if (a.Nodes.Count < 3)
            {
                Logger.LogError(StringTable.TooFewNodesMessage());
                return null;
            }
            if (a.Samples.Count < 1)
            {
                Logger.LogError(StringTable.NoSamplesMessage());
                return null;
            }

            List<Polyline> lsk = new List<Polyline>();
            foreach (var q in a.Samples)
            {
                List<Point2> polywrite = new List<Point2>();
                foreach (var wint in q.Indices) polywrite.Add(a.Nodes[wint].Position);
                // Appending the first indexed node again closes each loop, so a sample with
                // indices 0, 1, 2 yields four points ending back at node 0's position.
                polywrite.Add(a.Nodes[q.Indices.First()].Position);
                lsk.Add(CurveFactory.CreatePolyline(polywrite));
            }

            List<Section> lplglobal = new List<Section>();
            Section plplane = new Section();
            foreach (var itemisk in lsk)
            {
                // Each closed polyline becomes its own section named after the group, with a 1e-06
                // tolerance; the instance created before the loop is replaced on every pass.
                plplane = FaceFactory.CreateSection((Curve3)itemisk, null, null, null, a.Name, 1e-06);
                if (a.Tag != null) plplane.Tag = a.Tag;
                // Components and tags are assigned only when non-empty, so an empty list on the
                // group leaves the section's own value in place.
                if (a.Components.Count > 0) plplane.Components = a.Components;
                if (a.Tags.Count > 0) plplane.Tags = a.Tags;
                lplglobal.Add(plplane);
            }
            return lplglobal;
        }

        public static Group ToSolid(this Section a, double b = 0.001)
        {
            if (SectionProperties2.ReportIfNull(a, StringTable.GetString1(), StringTable.SectionParameterName())) return null;

            if (!NodeAccess.IsValid(a, true, b))
            {
                Logger.LogError(StringTable.InvalidSectionMessage());
                return null;
            }
            if (a.Sections.Count > 0)
            {
                Logger.LogError(StringTable.SectionHasChildrenMessage());
                return null;
            }

            // Only the first chain returned by merging the boundary curves is used for the rest of
            // the method.
            Path2 sjLocal = GeometryExtensions2.MergeChains(NodeAccess.GetBoundary(a).Curves, 1e-06)[0];
            if (GeometryExtensions3.GetSegments(sjLocal).Any(x => !GeometryExtensions3.DynamicIsClosed(x, 1e-06)))
            {
                Logger.LogError(StringTable.UnclosedSegmentMessage());
                return null;
            }

            List<Point2> mpolyloop = GeometryExtensions3.GetVertices((Surface3)sjLocal, 1e-06, 1e-06);
            // Points closer than b are removed before ordering, so the count tested next is the
            // number of distinct corners.
            mpolyloop = GeometryExtensions2.DispatchPointOrdering(GeometryExtensions2.RemoveDuplicatePoints(mpolyloop, b), sjLocal, 1e-06, 1e-06);
            Face2 arrays = new Face2();
            // Four vertices make a quad face and three make a triangle with -1 as its fourth
            // index; any other count is rejected.
            if (mpolyloop.Count == 4) arrays = CurveFactory.CreateFace(0, 1, 2, 3);
            else if (mpolyloop.Count == 3) arrays = CurveFactory.CreateFace(0, 1, 2, -1);
            else
            {
                Logger.LogError(StringTable.UnsupportedVertexCountMessage());
                return null;
            }
            List<Face2> lArray = new List<Face2>() { arrays };

            Mesh2 j = CurveFactory.CreateMesh(mpolyloop, lArray);

            Group k = new Group();
            k = FaceFactory.CreateGroup(j, a.Tag, null, a.Name);
            if (a.Tags.Count > 0) k.Tags = a.Tags;
            return k;
        }
    }
}
