/*
 * Holds one grid crossing: the crossing point, the horizontal and vertical grids that meet there,
 * and an offset for each grid. TagTarget picks the nearest of a list of these by measuring from
 * its anchor to Point. Every value is a plain settable property, and nothing here checks that the
 * two grids actually cross at Point.
 */
using System.Diagnostics;
using Autodesk.Revit.DB;
using GeometryModel;

namespace App.Slots;

public class GridIntersection {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Candidate point;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Grid horizontalGrid;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Grid verticalGrid;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private GridOffset horizontalOffset;
    
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private GridOffset verticalOffset;

    /// <summary>
    /// This is the only member TagTarget reads when it ranks intersections by distance.
    /// </summary>
    public Candidate Point {
        get => point;
        set => point = value;
    }

    public Grid HorizontalGrid {
        get => horizontalGrid;
        set => horizontalGrid = value;
    }

    public Grid VerticalGrid {
        get => verticalGrid;
        set => verticalGrid = value;
    }

    public GridOffset HorizontalOffset {
        get => horizontalOffset;
        set => horizontalOffset = value;
    }

    public GridOffset VerticalOffset {
        get => verticalOffset;
        set => verticalOffset = value;
    }
}
