/*
 * Layout2 describes one arrangement of blocks. It holds three Anchor slots (header, footer and
 * sidebar), a Block list, a Mesh2 margin, a ModelList, a Segment rotation, a scale, a spacing and
 * an EdgeKind orientation. Each reference-typed field is created with the instance, so property
 * reads work on a new Layout2. The class itself applies no scale, spacing or rotation to its
 * blocks.
 */
using System.Collections.Generic;
using App.Core;
using App.Models4;
using Geometry.Model;

namespace Models2
{
    public class Layout2 : EntityBase
    {
        public virtual Anchor Header
        {
            get
            {
                return header;
            }
            set
            {
                header = value;
            }
        }
        public virtual Anchor Footer
        {
            get
            {
                return footer;
            }
            set
            {
                footer = value;
            }
        }
        public virtual Anchor Sidebar
        {
            get
            {
                return sidebar;
            }
            set
            {
                sidebar = value;
            }
        }
        public virtual List<Block> Blocks
        {
            get
            {
                return blocks;
            }
            set
            {
                blocks = value;
            }
        }
        public virtual Mesh2 Margin
        {
            get
            {
                return margin;
            }
            set
            {
                margin = value;
            }
        }
        public virtual ModelList Curve
        {
            get
            {
                return curve;
            }
            set
            {
                curve = value;
            }
        }
        public virtual Segment Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }
        public virtual double Scale
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }
        public virtual double Spacing
        {
            get
            {
                return spacing;
            }
            set
            {
                spacing = value;
            }
        }
        public virtual EdgeKind Orientation
        {
            get
            {
                return orientation;
            }
            set
            {
                orientation = value;
            }
        }
        /// <summary>
        /// Header, footer and sidebar each get their own Anchor, so changing one never changes the
        /// others unless a caller assigns the same instance to two slots.
        /// </summary>
        private Anchor header = new Anchor();

        private Anchor footer = new Anchor();

        private Anchor sidebar = new Anchor();

        private List<Block> blocks = new List<Block>();

        private Mesh2 margin = new Mesh2();

        private ModelList curve = new ModelList();

        private Segment rotation = new Segment();

        /// <summary>
        /// Scale and spacing start at 0, so a caller that multiplies by Scale before setting it
        /// gets 0.
        /// </summary>
        private double scale;

        private double spacing;

        /// <summary>
        /// Orientation starts at EdgeKind.UL, unlike Scene.Alignment, which has no initializer and
        /// starts at the enum's default value.
        /// </summary>
        private EdgeKind orientation = EdgeKind.UL;
    }
}
