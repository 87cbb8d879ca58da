// The model of the route and tag-placement search (CurveIntersections/RoutePlanner.cs): a placement
// candidate (Fragment) with its shape and its state, the elements it belongs to (Sample, CurveInfo,
// CurveSettings), the search network and its settings, with the members the search calls. Part 001
// holds the same model under readable names (Diagram.Model ElementNode
// Owner/Transform/Style/Children, Metrics3's five measures and sets, Metrics4), but 005 keeps its
// own owner interface (IMaterialProperties), so the two cannot be one class.
using System.Collections.Generic;
using Geometry;

namespace Materials
{
    /// <summary>A placement candidate of one element (Owner): its shape, its sub-placements and its state.</summary>
    public class Fragment
    {
        public virtual FragmentShape Shape { get; set; } = new FragmentShape();

        /// <summary>Sub-placements of a placement that belongs to no element.</summary>
        public virtual List<Fragment> Parts { get; set; } = new List<Fragment>();

        /// <summary>The element the placement belongs to; null for a group of sub-placements.</summary>
        public virtual IMaterialProperties Owner { get; set; }

        public virtual PlacementState State { get; set; } = new PlacementState();
    }

    /// <summary>An intersection placement; dgE is carried over to the alternative that replaces it.</summary>
    public class Intersection : Fragment
    {
        public virtual double dgE { get; set; }
    }

    public class IntersectionResult2 : Fragment { }

    public class Candidate : Fragment { }

    /// <summary>
    /// The shape of a placement: its leader (Leader, from the element to the placement) and second
    /// leader direction (DbJ), its box (BoundingBox), its bounds as ranges (Ranges) and its outline (Outline).
    /// </summary>
    public class FragmentShape
    {
        public virtual Vector3 Leader { get; set; }

        public virtual Vector3 DbJ { get; set; }

        public virtual BoundingVolume BoundingBox { get; set; }

        public virtual object Ranges { get; set; }

        public virtual Barrier Outline { get; set; }
    }

    /// <summary>
    /// The state of a placement: five measures (Collisions: the collisions found by the relaxation, LeaderLength:
    /// the leader length, then three measures its maker sets) and the placements, elements and
    /// curves it collides with.
    /// </summary>
    public class PlacementState
    {
        public virtual double Collisions { get; set; }

        public virtual double LeaderLength { get; set; }

        public virtual double Dbl { get; set; }

        public virtual double DbL { get; set; }

        public virtual double DbN { get; set; }

        public virtual HashSet<Fragment> CollidingPlacements { get; set; } = new HashSet<Fragment>();

        public virtual HashSet<IMaterialProperties> CollidingElements { get; set; } = new HashSet<IMaterialProperties>();

        public virtual HashSet<CurveInfo> Dbo { get; set; } = new HashSet<CurveInfo>();

        public virtual HashSet<CurveInfo> DbO { get; set; } = new HashSet<CurveInfo>();

        public virtual HashSet<CurveInfo> Dbn { get; set; } = new HashSet<CurveInfo>();
    }

    /// <summary>
    /// The bars a replacement must meet: the three costs of the current placement (Dbx, DbY, Dbz)
    /// and its load (Dby collisions, DbZ the fifth measure).
    /// </summary>
    public class ReplacementBars
    {
        public virtual double Dbx { get; set; }

        public virtual double DbY { get; set; }

        public virtual double Dbz { get; set; }

        public virtual double Dby { get; set; }

        public virtual double DbZ { get; set; }
    }

    /// <summary>An element placements are made for: its outline (Outline) and its width and height (Width, Height).</summary>
    public class Sample : IMaterialProperties
    {
        public virtual bool IsOpaque { get; set; }

        public virtual CurveInfo Finish { get; set; }

        public virtual CurveSettings Texture { get; set; }

        public virtual Barrier Outline { get; set; }

        public virtual double Width { get; set; }

        public virtual double Height { get; set; }
    }

    /// <summary>The host curve or element of a placement; Outline is its outline.</summary>
    public class CurveInfo
    {
        public virtual Barrier Outline { get; set; }
    }

    /// <summary>The point sets (text sizes per display mode) of an element's placements.</summary>
    public class CurveSettings
    {
        public virtual List<PointSet> PointSets { get; set; } = new List<PointSet>();
    }

    public class PointSet
    {
        public virtual DisplayMode Kind { get; set; }

        public virtual PointSize Size { get; set; } = new PointSize();
    }

    /// <summary>The size of a point set's text (TextSize).</summary>
    public class PointSize
    {
        public virtual double TextSize { get; set; }
    }

    /// <summary>A tag type of a display mode, with the distance its placements keep from their element.</summary>
    public class IdValuePair
    {
        public virtual DisplayMode Kind { get; set; }

        public virtual double Value { get; set; }
    }

    /// <summary>Search settings of a group of elements: the tag types per display mode.</summary>
    public class SearchSettings
    {
        public virtual Contracts.ValueSet TagTypes { get; set; } = new Contracts.ValueSet();
    }

    /// <summary>Elements placed with one search setting (Settings).</summary>
    public class Hint
    {
        public virtual SearchSettings Settings { get; set; }

        public virtual List<Sample> Samples { get; set; } = new List<Sample>();
    }

    /// <summary>Groups of elements placed with one search setting (Settings).</summary>
    public class Level2
    {
        public virtual SearchSettings Settings { get; set; }

        public virtual List<List<Sample>> Groups { get; set; } = new List<List<Sample>>();
    }

    /// <summary>
    /// The view grid: UseWidth picks the element width (else its height) for the clearance; FirstAxis and
    /// SecondAxis are the two axes sizes are measured along.
    /// </summary>
    public class GridSettings
    {
        public virtual bool UseWidth { get; set; }

        public virtual Vector3 FirstAxis { get; set; } = Vector3.UnitX;

        public virtual Vector3 SecondAxis { get; set; } = Vector3.UnitY;
    }

    /// <summary>The search network: the grid (Grid) and the elements by hint (Hints) and level (Levels).</summary>
    public class SolverConfig
    {
        public virtual GridSettings Grid { get; set; } = new GridSettings();

        public virtual List<Hint> Hints { get; set; } = new List<Hint>();

        public virtual List<Level2> Levels { get; set; } = new List<Level2>();
    }
}

namespace Contracts
{
    /// <summary>The tag types of a search setting, one per display mode.</summary>
    public class ValueSet
    {
        public virtual List<Materials.IdValuePair> Items { get; set; } = new List<Materials.IdValuePair>();
    }

    /// <summary>The search run: its options (SearchOptions).</summary>
    public class SearchContext
    {
        public virtual SearchOptions SearchOptions { get; set; } = new SearchOptions();
    }

    /// <summary>The search mode (Mode; the default and Py are the fast modes) and its annealing figures.</summary>
    public class SearchOptions
    {
        public virtual Materials.CurveKind Mode { get; set; }

        public virtual SearchStats Stats { get; set; } = new SearchStats();
    }

    /// <summary>
    /// Annealing figures: failures allowed per group (FailuresPerGroup), iterations
    /// (Iterations) and the starting temperature (StartTemperature).
    /// </summary>
    public class SearchStats
    {
        public virtual int FailuresPerGroup { get; set; }

        public virtual int Iterations { get; set; }

        public virtual double StartTemperature { get; set; }
    }
}
