/*
 * Represents a segment that carries start and end values, node, child, target-curve and group
 * lists, and three sort keys fixed at construction. CompareTo orders two segments
 * lexicographically by Primary, then Secondary, then Offset. Any other sample type is ordered by
 * comparing type names. The lists are mutable and are stored by reference exactly as the
 * constructor receives them.
 */
using System;
using System.Collections.Generic;
using Annotations5;
using App.Core;
using Geometry.Model;
using Model4;

namespace Elements
{
    public class SortableSegment : IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, IDescribed, IGrouped
    {
        /// <summary>
        /// 主要条件
        /// </summary>
        public virtual IComparable Primary
        {
            get => primary;
        }

        /// <summary>
        /// 次级条件
        /// </summary>
        public virtual IComparable Secondary
        {
            get => secondary;
        }

        /// <summary>
        /// 次次级条件
        /// </summary>
        public virtual double Offset
        {
            get => offset;
        }

        public virtual List<IResettable> Nodes
        {
            get => nodes;
            set => nodes = value;
        }

        public virtual List<Curve3> Targets
        {
            get => targets;
            set => targets = value;
        }

        public virtual double Start
        {
            get => start;
            set => start = value;
        }

        public virtual double End
        {
            get => end;
            set => end = value;
        }

        public virtual List<IResettable> Children
        {
            get => children;
            set => children = value;
        }

        public virtual List<Connection> Groups
        {
            get => groups;
            set => groups = value;
        }

        /// <summary>
        /// The three sort keys are readonly and have no setters, so they keep the values the
        /// constructor assigns.
        /// </summary>
        private readonly IComparable primary;
        private readonly IComparable secondary;
        private readonly double offset;
        private List<IResettable> nodes = new List<IResettable>();
        private double start;
        private List<Curve3> targets = new List<Curve3>();
        private double end;
        private List<IResettable> children = new List<IResettable>();
        private List<Connection> groups = new List<Connection>();

        /// <summary>
        /// The lists are stored as passed, not copied, and may be null. Targets defaults to null,
        /// which replaces the empty list that the field initializer created.
        /// </summary>
        public SortableSegment(IComparable primary, IComparable secondary, double offset, List<IResettable> nodes, double start, double end, List<IResettable> children, List<Connection> groups, List<Curve3> targets = null)
        {
            this.primary = primary;
            this.secondary = secondary;
            this.offset = offset;
            this.Nodes = nodes;
            this.Start = start;
            this.End = end;
            this.Children = children;
            this.Targets = targets;
            this.Groups = groups;
        }

        public int CompareTo(IComparableSample other)
        {
            // When other is not a SortableSegment, the order comes from the simple type names
            // alone, so other must not be null.
            if (!(other is SortableSegment segment)) return GetType().Name.CompareTo(other.GetType().Name);
            // The result comes from this Primary's own CompareTo, so this instance's Primary must
            // be non-null.
            var primaryResult = this.Primary.CompareTo(segment.Primary);
            if (primaryResult == 0)
            {
                // Example: keys (1,"a",0.5) against (1,"a",2.0) tie on Primary and Secondary, so
                // Offset decides and the result is negative.
                var secondaryResult = this.Secondary.CompareTo(segment.Secondary);
                if (secondaryResult != 0) return secondaryResult;
                else return this.Offset.CompareTo(segment.Offset);
            }

            return primaryResult;
        }
    }
}
