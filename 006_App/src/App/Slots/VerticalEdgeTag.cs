/*
 * Collects the reference and origin of every straight vertical edge of a family instance's solids.
 * It then decides which coordinate frame those origins share with the instance's location point.
 * Each origin is recorded three ways: as returned by the geometry, through the solid's bounding
 * box transform, and through the instance's total transform. The frame whose projected points
 * contain the projected anchor becomes Anchors, tried in that order. References, and each point
 * list, stay index-aligned, so Anchors[i] belongs to References[i].
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Autodesk.Revit.DB;
using CurveHelpers;
using GeometryModel;
using RevitTagging;
using ElementHelpers;

namespace App.Slots;

public class VerticalEdgeTag : TagTarget {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IList<Candidate> anchors;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IList<Reference> references;

    public IList<Candidate> Anchors {
        get => anchors;
        set => anchors = value;
    }

    public IList<Reference> References {
        get => references;
        set => references = value;
    }

    public VerticalEdgeTag(FamilyInstance instance, List<GridIntersection> intersections) : base(instance, intersections) {
        References = new List<Reference>();
        var options = new Autodesk.Revit.DB.Options { ComputeReferences = true };
        var totalTransform = (instance as Instance).GetTotalTransform();
        var localPoints = new List<Candidate>();
        var boxPoints = new List<Candidate>();
        var worldPoints = new List<Candidate>();
        var solids = TagExtensions3.GetSolids(instance, options);

        foreach (Solid solid in solids) {
            // Solids with zero volume are skipped.
            if (solid.Volume == 0.0) {
                continue;
            }

            var boxTransform = solid.GetBoundingBox()?.Transform;

            foreach (Edge edge in solid.Edges) {
                if (edge.AsCurve() is Line line) {
                    var normalized = line.Direction.Normalize();

                    // Only edges pointing exactly up or down, within IsAlmostEqualTo's tolerance,
                    // count; any tilt drops the edge.
                    if (normalized.IsAlmostEqualTo(XYZ.BasisZ) || normalized.IsAlmostEqualTo(-XYZ.BasisZ)) {
                        References.Add(edge.Reference);
                        localPoints.Add(VectorConverter.ToCandidate(line.Origin));
                        worldPoints.Add(VectorConverter.ToCandidate(totalTransform.OfPoint(line.Origin)));
                        boxPoints.Add(VectorConverter.ToCandidate(boxTransform.OfPoint(line.Origin)));
                    }
                }
            }
        }

        Anchors = new List<Candidate>();
        var projectedAnchor = CurveTransforms.Project(Anchor);

        // RemoveDuplicates only shortens the list used for the containment test. The stored
        // Anchors keep every point so they stay aligned with References. If no frame matches,
        // Anchors stays empty while References is still filled.
        if (CurveMeasures.ContainsPoint(projectedAnchor, CurveMeasures.RemoveDuplicates(localPoints.Select(point => CurveTransforms.Project(point)).ToList()), 1e-06)) {
            Anchors = localPoints;
        } else if (CurveMeasures.ContainsPoint(projectedAnchor, CurveMeasures.RemoveDuplicates(boxPoints.Select(point => CurveTransforms.Project(point)).ToList()), 1e-06)) {
            Anchors = boxPoints;
        } else if (CurveMeasures.ContainsPoint(projectedAnchor, CurveMeasures.RemoveDuplicates(worldPoints.Select(point => CurveTransforms.Project(point)).ToList()), 1e-06)) {
            Anchors = worldPoints;
        }
    }
}
