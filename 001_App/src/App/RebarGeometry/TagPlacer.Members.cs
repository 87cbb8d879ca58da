// Members the tag placement (TagPlacer.CreateTags and its steps) calls and no file holds, written
// from their callers (DECISION 07:10; README, Part 001).
using System.Linq;
using Autodesk.Revit.DB;
using Diagram.Model;
using Geometry;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>ToBoxData is ToBoundsData under the name the view bounds step calls it by.</summary>
        public static BoundingBox ToBoxData(this BoundingBoxXYZ box) => ToBoundsData(box);
    }
}

namespace Routing
{
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// The entry of a node's block whose reading is of the given kind (ApplyLayoutResults keeps
        /// one range per tag kind in a block), or null when the block has none: the first-commit
        /// FindByKind (GeometryExtensions.14) under the tag placer's name.
        /// </summary>
        public static RangeSettings FindBlockEntry(this Block2 block, SharedKindP kind) => block.FindByKind(kind);
    }
}

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        /// <summary>GetExtentAlong is DistanceAlong under the name the tag copies call it by.</summary>
        public static double GetExtentAlong(this XYZ start, XYZ end, XYZ direction) => DistanceAlong(start, end, direction);
    }
}

namespace Diagram.Model
{
    public partial class Frame2
    {
        // The tag grouping skips a node without a position: the node's head point (Start, which
        // the tag placer also reads as HeadPosition).
        public virtual Vector3D Position { get => Start; set => Start = value; }
    }
}
