/*
 * Finds the first Revit Point object in a family instance's geometry and keeps its reference, so a
 * tag can later be attached to that point.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Diagnostics;

namespace App.Slots;

public class PointReferenceTag : TagTarget {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Reference faceReference;

    public Reference FaceReference {
        get => faceReference;
        set => faceReference = value;
    }

    public PointReferenceTag(FamilyInstance instance, List<GridIntersection> intersections) : base(instance, intersections) {
        // The search looks at top-level objects first, then one level down inside a
        // GeometryInstance's symbol geometry. ComputeReferences is needed or point.Reference comes
        // back empty. IncludeNonVisibleObjects lets hidden reference points be found.
        Autodesk.Revit.DB.Options opt = new Autodesk.Revit.DB.Options { ComputeReferences = true, DetailLevel = ViewDetailLevel.Fine, IncludeNonVisibleObjects = true };
        
        foreach (var geometryObject in instance.get_Geometry(opt)) {
            if (geometryObject is Autodesk.Revit.DB.Point point) {
                FaceReference = point.Reference;
                break;
            }
            if (geometryObject is GeometryInstance geometryInstance) {
                foreach (var nestedObject in geometryInstance.GetSymbolGeometry()) {
                    if (nestedObject is Autodesk.Revit.DB.Point nestedPoint) {
                        FaceReference = nestedPoint.Reference;
                        break;
                    }
                }
                // The inner break only leaves the nested loop, so this check stops the outer
                // search once a point was found. If no point exists at either level, FaceReference
                // stays null.
                if (FaceReference != null) {
                    break;
                }
            }
        }
    }
}
