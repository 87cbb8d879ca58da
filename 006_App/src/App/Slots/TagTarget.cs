/*
 * Records what a tag needs to know about a placed family instance: its id, its rotation, its
 * location point as a Candidate, and the grid intersection nearest to that point. Subclasses run
 * this constructor first and then build on Anchor.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic; 
using System.Diagnostics;
using System.Linq;
using CurveHelpers;
using ElementHelpers;
using GeometryModel;


namespace App.Slots;

public class TagTarget {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ElementId elementId;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double rotation;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Candidate anchor;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private GridIntersection nearest;
    
    public ElementId ElementId {
        get => elementId;
        set => elementId = value;
    }

    public double Rotation {
        get => rotation;
        set => rotation = value;
    }

    public Candidate Anchor {
        get => anchor;
        set => anchor = value;
    }

    public GridIntersection Nearest {
        get => nearest;
        set => nearest = value;
    }

    /// <summary>
    /// The instance must have a point location. Otherwise the as-casts yield null and reading
    /// Rotation or Point throws. Rotation is Revit's angle about the Z axis in radians.
    /// </summary>
    public TagTarget(FamilyInstance instance, List<GridIntersection> intersections) {
        ElementId = instance.Id;
        Rotation = (instance.Location as LocationPoint).Rotation;
        Anchor = VectorConverter.ToCandidate((instance.Location as LocationPoint).Point);
        // An empty list leaves Nearest null. OrderBy is stable, so when two intersections are
        // equally close, the earlier one in the list wins.
        Nearest = intersections
        .OrderBy(intersection => CurveMeasures.Distance(Anchor, intersection.Point))
        .FirstOrDefault();
    }
}
