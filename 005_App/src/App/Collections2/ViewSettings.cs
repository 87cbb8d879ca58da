/*
 * Holds a Revit view, a separately set element id, and two id-to-int lookup maps.
 */
using System.Collections.Generic;

namespace App.Collections2;

public class ViewSettings
{
    /// <summary>
    /// Both backing fields stay null until assigned.
    /// </summary>
    private Autodesk.Revit.DB.View currentView;

    private Autodesk.Revit.DB.ElementId viewElementId;

    public Autodesk.Revit.DB.View CurrentView
    {
        get => currentView;
        set => currentView = value;
    }

    public Autodesk.Revit.DB.ElementId ViewElementId
    {
        get => viewElementId;
        set => viewElementId = value;
    }

    /// <summary>
    /// A repeated key overwrites via the indexer but throws via Add.
    /// </summary>
    public Dictionary<Autodesk.Revit.DB.ElementId, int> ElementIndex { get; set; } = [];

    public Dictionary<Autodesk.Revit.DB.ElementId, int> ElementViewIndex { get; set; } = [];
}
