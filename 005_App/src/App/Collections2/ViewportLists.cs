/*
 * Holds six lists for grids, walls, wall groups, sections, dimensions and doors, each created
 * empty.
 */
using System.Collections.Generic;
using Geometry;
using Materials;

namespace App.Collections2;

public class ViewportLists
{
    public List<Point2> Grids { get; set; } = [];

    public List<CurveInfo> Walls { get; set; } = [];

    public List<List<Fragment>> WallGroups { get; set; } = [];

    public List<LineSegment> Sections { get; set; } = [];

    public List<Barrier> Dimensions { get; set; } = [];

    public List<Fragment> Doors { get; set; } = [];
}
