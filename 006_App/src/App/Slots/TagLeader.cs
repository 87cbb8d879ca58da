/*
 * Holds one leader for a tag: a start point, an end point and an orientation code.
 */
using System.Diagnostics;
using Autodesk.Revit.DB;
using App.Codes;

namespace App.Slots;

public class TagLeader {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private XYZ start;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private StatusCode orientation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private XYZ end;

    public StatusCode Orientation {
        get => orientation;
        set => orientation = value;
    }

    public XYZ Start {
        get => start;
        set => start = value;
    }

    public XYZ End {
        get => end;
        set => end = value;
    }

    /// <summary>
    /// The constructor takes the orientation between the two points, so swapping the XYZ arguments
    /// silently reverses the leader.
    /// </summary>
    public TagLeader(XYZ startPoint, StatusCode leaderOrientation, XYZ endPoint) {
        Orientation = leaderOrientation;
        Start = startPoint;
        End = endPoint;
    }
}
