/*
 * Ties a placed item to several captions, a sprite owner record, start and end segments, a pivot
 * node, an ordered segment list, two areas with their anchors, and a rotation angle. Segments
 * starts empty, properties marked default! start null, and the rest start at their type's default.
 */
using ElementOwners;
using ShapeModels;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;

namespace Model
{
    public class Placement : IEntity
    {
        public virtual Caption Title { get; set; } = default!;
        public virtual OwnerInfo Sprite { get; set; } = default!;
        public virtual ShapeModels.Segment Start { get; set; } = default!;
        public virtual ShapeModels.Segment End { get; set; } = default!;
        public virtual ShapeModels.Node Pivot { get; set; }
        public virtual List<ShapeModels.Segment> Segments { get; set; } = new List<ShapeModels.Segment>();
        public virtual Caption Label { get; set; } = default!;
        /// <summary>
        /// Unqualified Segment binds to a type in namespace Model before the using directives, so
        /// Region and Panel may not share a type with Start and End.
        /// </summary>
        public virtual Segment Region { get; set; }
        public virtual Anchor Center { get; set; } = default!;
        public virtual Caption Tooltip { get; set; } = default!;
        public virtual Segment Panel { get; set; }
        public virtual Anchor Corner { get; set; } = default!;
        public virtual Caption Footer { get; set; }
        public virtual double Angle { get; set; } = 0;

    }
}
