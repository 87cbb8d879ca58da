/*
 * Describes a scene as cached tag records, an origin vector, anchors, a source node, lists of
 * regions, nodes, edges and zones, and a caption. Every list and Origin start as new empty
 * instances, so callers can add at once; properties marked default! start null.
 */
using ShapeModels;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Model
{
    public class Scene : ModelBase
    {
        public virtual List<TagRecordCache> Items { get; set; } = new List<TagRecordCache>();
        public virtual DirectionVector Origin { get; set; } = new DirectionVector();
        public virtual Anchor Primary { get; set; } = default!;
        public virtual ShapeModels.Node Source { get; set; } = default!;
        /// <summary>
        /// Plain Segment binds to a Model type first if one exists, so Regions may hold a different
        /// type from Zones.
        /// </summary>
        public virtual List<Segment> Regions { get; set; } = new List<Segment>();
        public virtual List<ShapeModels.Node> Nodes { get; set; } = new List<ShapeModels.Node>();
        public virtual List<ShapeModels.Node> Edges { get; set; } = new List<ShapeModels.Node>();
        public virtual Anchor Target { get; set; } = default!;
        public virtual List<ShapeModels.Segment> Zones { get; set; } = new List<ShapeModels.Segment>();
        public virtual Caption Caption { get; set; } = default!;

    }
}
