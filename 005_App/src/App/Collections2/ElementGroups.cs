/*
 * Holds Revit elements as a flat selection plus two nested groupings; each list starts empty, not
 * null.
 */
using System.Collections.Generic;

namespace App.Collections2;

public class ElementGroups
{
    public List<List<Autodesk.Revit.DB.Element>> ElementGroupsByView { get; set; } = [];
    public List<Autodesk.Revit.DB.Element> SelectedElements { get; set; } = [];
    public List<List<Autodesk.Revit.DB.Element>> ElementGroupsByLevel { get; set; } = [];
}
