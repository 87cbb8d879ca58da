/*
 * Defines a segment and structural parts whose numeric dimensions and Triad axis are fixed at
 * construction, since those properties are get-only and set only in the constructors. Triad groups
 * three Config2 values, and Segment, Frame, Panel2 and Bracket each take one as Axis. The Holding
 * links have setters and stay null until assigned, except Segment.Start, which the constructor
 * fills. Anchor refers to a Frame and Layout2 to a Bracket.
 */
using App.Contracts;
using App.Core;
using App.Portfolio;

namespace App.Segments
{
    public class Segment : EntityBase, IAmount, IValued
    {
        public virtual Holding Start { get; set; }

        public virtual Triad Axis { get; }

        public virtual double Length { get; }

        public virtual double Width { get; }

        /// <summary>
        /// Start is passed in here but keeps its setter, so it alone can be replaced later; Axis,
        /// Length and Width cannot change after construction.
        /// </summary>
        public Segment(Holding start, Triad axis, double length, double width)
        {
            Start = start;
            Axis = axis;
            Length = length;
            Width = width;
        }
    }

    public class Frame : EntityBase, IStructuralPart, IResettable, IValued, IAmount
    {
        /// <summary>
        /// Base, Cap and Core are not set by the constructor and stay null until assigned.
        /// </summary>
        public virtual Holding Base { get; set; }

        public virtual Holding Cap { get; set; }

        public virtual Holding Core { get; set; }

        public virtual double Depth { get; }

        public virtual double Height { get; }

        public virtual Triad Axis { get; }

        public virtual double Top { get; }

        public virtual double Bottom { get; }

        public virtual double Left { get; }

        public virtual double Right { get; }

        public virtual double Near { get; }

        public virtual double Far { get; }

        /// <summary>
        /// Arguments arrive as top, left, near, then bottom, right, far, then depth and height,
        /// which differs from property order; since all are doubles a wrong order compiles
        /// silently. For example new Frame(a, 1, 2, 3, 4, 5, 6, 7, 8) gives Top 1, Left 2, Near 3,
        /// Bottom 4, Right 5, Far 6, Depth 7, Height 8.
        /// </summary>
        public Frame(Triad axis, double top, double left, double near, double bottom, double right, double far, double depth, double height)
        {
            Axis = axis;
            Top = top;
            Bottom = bottom;
            Left = left;
            Right = right;
            Near = near;
            Far = far;
            Depth = depth;
            Height = height;
        }
    }

    public class Panel2 : EntityBase, IStructuralPart, IResettable, IValued, IAmount
    {
        /// <summary>
        /// Head and Tail are not set by the constructor and stay null until assigned.
        /// </summary>
        public virtual Holding Head { get; set; }

        public virtual Holding Tail { get; set; }

        public virtual Triad Axis { get; }

        public virtual double Thickness { get; }

        public virtual double Margin { get; }

        public virtual double Inset { get; }

        public virtual double Padding { get; }

        public virtual double Offset { get; }

        public virtual double Gap { get; }

        /// <summary>
        /// Parameter order is thickness, inset, offset, margin, padding, gap, unlike the property
        /// order; new Panel2(a, 1, 2, 3, 4, 5, 6) gives Thickness 1, Inset 2, Offset 3, Margin 4,
        /// Padding 5, Gap 6.
        /// </summary>
        public Panel2(Triad axis, double thickness, double inset, double offset, double margin, double padding, double gap)
        {
            Axis = axis;
            Thickness = thickness;
            Margin = margin;
            Inset = inset;
            Padding = padding;
            Offset = offset;
            Gap = gap;
        }
    }

    public class Triad : EntityBase, IResettable, IValued, IAmount
    {
        public virtual Config2 Primary { get; }

        public virtual Config2 Secondary { get; }

        public virtual Config2 Tertiary { get; }

        /// <summary>
        /// Slots keep the argument order, and the constructor does not check for null or repeated
        /// configs.
        /// </summary>
        public Triad(Config2 primary, Config2 secondary, Config2 tertiary)
        {
            Primary = primary;
            Secondary = secondary;
            Tertiary = tertiary;
        }
    }

    public class Bracket : EntityBase, IStructuralPart, IResettable, IValued, IAmount
    {
        /// <summary>
        /// Source and Sink are not set by the constructor and stay null until assigned.
        /// </summary>
        public virtual Holding Source { get; set; }

        public virtual Holding Sink { get; set; }

        public virtual Triad Axis { get; }

        public virtual double Thick { get; }

        public virtual double Wide { get; }

        public virtual double Narrow { get; }

        public virtual double Tall { get; }

        public virtual double Short { get; }

        public virtual double Deep { get; }

        /// <summary>
        /// Order is thick, narrow, shortSide, wide, tall, deep, with shortSide filling Short; new
        /// Bracket(a, 1, 2, 3, 4, 5, 6) gives Thick 1, Narrow 2, Short 3, Wide 4, Tall 5, Deep 6.
        /// </summary>
        public Bracket(Triad axis, double thick, double narrow, double shortSide, double wide, double tall, double deep)
        {
            Axis = axis;
            Thick = thick;
            Wide = wide;
            Narrow = narrow;
            Tall = tall;
            Short = shortSide;
            Deep = deep;
        }
    }
}
