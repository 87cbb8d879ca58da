/*
 * PointTagItem adds nothing to PointReferenceTag. TagSelectionFilter lets a user pick only
 * elements whose category is a tag category, and rejects every reference pick.
 */
using Autodesk.Revit.DB; 
using System.Collections.Generic;
using Autodesk.Revit.UI.Selection;

namespace App.Slots;

public class PointTagItem : PointReferenceTag {
    public PointTagItem(FamilyInstance instance, List<GridIntersection> intersections) : base(instance, intersections) { }
}

public class TagSelectionFilter : ISelectionFilter {
    public bool AllowElement(Element element) {
        // Some elements have no category, and reading IsTagCategory on them would throw.
        if (element.Category == null) {
            return false;
        }

        return element.Category.IsTagCategory;
    }

    public bool AllowReference(Autodesk.Revit.DB.Reference reference, XYZ position) {
        return false;
    }
}
