/*
 * Declares plain data records that keep each value in a private backing field behind a virtual
 * get/set property, with no validation or logic of their own. Most records implement IChainEntry
 * together with ComponentHost, IIdentified and IBindable, override Label, and hold at least one
 * ValuationHandler reference. RangeBounds and TripleValues implement ISourceRecord instead, which
 * lets a NamedPart point at them through its Source property. TreeNode owns a list of ScaledItem
 * values. Most double properties carry the SingleOrder attribute; a few are left untagged, and
 * ScaledItem.Factor carries ItemEight instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using App.Items;
using Parameters.Models;

namespace Records
{
    /// <summary>
    /// Weight, Offset, Scale, Margin and Threshold are tagged SingleOrder, while Ratio is stored
    /// the same way but carries no attribute; every setter keeps the value exactly as given,
    /// including negatives or NaN.
    /// </summary>
    public class NamedRecord : ModelBase, IChainEntry, ComponentHost, IIdentified, IBindable
    {
        /// <summary>
        /// DebuggerBrowsable set to Never hides each backing field in the debugger, so an inspected
        /// record shows only its properties rather than each value twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _label;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ValuationHandler _extent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _weight;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _offset;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _scale;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _margin;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _threshold;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _ratio;
        /// <summary>
        /// Mode starts at FH.Default and Kind at Fh.Primary, so a freshly constructed record
        /// already has these values before anything is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FH _mode = FH.Default;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Fh _kind = Fh.Primary;

        /// <inheritdoc/>    
        public override string Label { get => _label;set => _label = value; }
        /// <summary>
        /// No initializer, so Extent is null until a handler is assigned, and readers see null on a
        /// new record.
        /// </summary>
        public virtual ValuationHandler Extent { get => _extent; set => _extent = value; }
        public virtual FH Mode { get => _mode; set => _mode = value; }
        [SingleOrder]
        public virtual double Weight { get => _weight; set => _weight = value; }
        [SingleOrder]
        public virtual double Offset { get => _offset; set => _offset = value; }
        [SingleOrder]
        public virtual double Scale { get => _scale; set => _scale = value; }
        [SingleOrder]
        public virtual double Margin { get => _margin; set => _margin = value; }
        [SingleOrder]
        public virtual double Threshold { get => _threshold; set => _threshold = value; }
        /// <summary>
        /// Unlike the five doubles above it, Ratio has no SingleOrder attribute.
        /// </summary>
        public virtual double Ratio { get => _ratio; set => _ratio = value; }
        public virtual Fh Kind { get => _kind; set => _kind = value; }
    }

    /// <summary>
    /// Source links to an ISourceRecord record, such as RangeBounds or TripleValues, rather than to another IChainEntry
    /// entry. Its default is null.
    /// </summary>
    public class NamedPart : ModelBase, IChainEntry, ComponentHost, IIdentified, IBindable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _label;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _gain;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ValuationHandler _span;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ISourceRecord _source;
        /// <summary>
        /// Style and Priority start at Fh.Primary and FH.Default, matching the defaults the other
        /// records use for their fields of these types.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Fh _style = Fh.Primary;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FH _priority = FH.Default;

        /// <inheritdoc/>    
        public override string Label { get => _label;set => _label = value; }
        [SingleOrder]
        public virtual double Gain { get => _gain; set => _gain = value; }
        public virtual ValuationHandler Span { get => _span; set => _span = value; }
        public virtual Fh Style { get => _style; set => _style = value; }
        /// <summary>
        /// The setter accepts any ISourceRecord implementation and does not check its concrete
        /// type.
        /// </summary>
        public virtual ISourceRecord Source { get => _source; set => _source = value; }
        public virtual FH Priority { get => _priority; set => _priority = value; }
    }

    /// <summary>
    /// Holds a pair of bounds that the setters store independently, so a Minimum of 5 with a
    /// Maximum of 2 is kept as given; both start at 0.
    /// </summary>
    public class RangeBounds : ModelBase, ISourceRecord, ComponentHost, IIdentified
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _minimum;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _maximum;

        [SingleOrder]
        public virtual double Minimum { get => _minimum; set => _minimum = value; }
        [SingleOrder]
        public virtual double Maximum { get => _maximum; set => _maximum = value; }
    }

    /// <summary>
    /// Stores three independent tagged doubles, each starting at 0, with no ordering or relation
    /// kept between them.
    /// </summary>
    public class TripleValues : ModelBase, ISourceRecord, ComponentHost, IIdentified
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _first;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _second;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _third;
        [SingleOrder]
        public virtual double First { get => _first; set => _first = value; }
        [SingleOrder]
        public virtual double Second { get => _second; set => _second = value; }
        [SingleOrder]
        public virtual double Third { get => _third; set => _third = value; }
    }

    /// <summary>
    /// Unlike the other records, ScaledItem implements no IChainEntry, ISourceRecord or host interfaces, so it is used
    /// only as an element of TreeNode.Children.
    /// </summary>
    public class ScaledItem : ModelBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ValuationHandler _area;
        /// <summary>
        /// The explicit 0d initializers on Factor and Bias equal the value a double field gets
        /// anyway, so a new ScaledItem starts at zero for both.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _factor = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _bias = 0d;

        /// <summary>
        /// Area has no initializer and is null on a new item.
        /// </summary>
        public virtual ValuationHandler Area { get => _area; set => _area = value; }
        /// <summary>
        /// Factor is the only property in this file tagged ItemEight; Bias next to it uses
        /// SingleOrder like the other records.
        /// </summary>
        [ItemEight]
        public virtual double Factor { get => _factor; set => _factor = value; }
        [SingleOrder]
        public virtual double Bias { get => _bias; set => _bias = value; }
    }

    public class TreeNode : ModelBase, IChainEntry, ComponentHost, IIdentified, IBindable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _label;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ValuationHandler _anchor;
        /// <summary>
        /// The list is created at construction, so Children is non-null on a new node and items can
        /// be added at once; assigning null through the setter removes it, after which calling Add
        /// on Children throws NullReferenceException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ScaledItem> _children = new List<ScaledItem>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Fh _status = Fh.Primary;

        /// <inheritdoc/>    
        public override string Label { get => _label;set => _label = value; }
        public virtual ValuationHandler Anchor { get => _anchor; set => _anchor = value; }
        /// <summary>
        /// The getter hands out the node's own list instance, so items added or removed by a caller
        /// change this node directly, and the setter replaces the whole list rather than copying
        /// items into it.
        /// </summary>
        public virtual List<ScaledItem> Children { get => _children; set => _children = value; }
        public virtual Fh Status { get => _status; set => _status = value; }
    }

    public class CountedEntry : ModelBase, IChainEntry, ComponentHost, IIdentified, IBindable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _label;
        /// <summary>
        /// Category starts at Fg.Fixed; CountedEntry is the only record here that uses the Fg type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Fg _category = Fg.Fixed;
        /// <summary>
        /// Count starts at 1 rather than 0, so a new entry counts one item before any assignment;
        /// being an untagged int, it is stored without any check against zero or negative values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _count = 1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ValuationHandler _origin;

        /// <inheritdoc/>    
        public override string Label { get => _label;set => _label = value; }
        public virtual Fg Category { get => _category; set => _category = value; }
        public virtual int Count { get => _count; set => _count = value; }
        public virtual ValuationHandler Origin { get => _origin; set => _origin = value; }
    }

    /// <summary>
    /// Length, Width, Top, Bottom and Depth are tagged SingleOrder and stored independently, so for
    /// example a Top of 1 below a Bottom of 3 is kept as given.
    /// </summary>
    public class MeasuredEntry : ModelBase, IChainEntry, ComponentHost, IIdentified, IBindable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _label;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _length;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _width;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ValuationHandler _region;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _top;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _bottom;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _depth;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FH _tier = FH.Default;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Fh _shape = Fh.Primary;

        /// <inheritdoc/>    
        public override string Label { get => _label;set => _label = value; }
        [SingleOrder]
        public virtual double Length { get => _length; set => _length = value; }
        [SingleOrder]
        public virtual double Width { get => _width; set => _width = value; }
        /// <summary>
        /// Region is null until assigned.
        /// </summary>
        public virtual ValuationHandler Region { get => _region; set => _region = value; }
        public virtual FH Tier { get => _tier; set => _tier = value; }
        [SingleOrder]
        public virtual double Top { get => _top; set => _top = value; }
        [SingleOrder]
        public virtual double Bottom { get => _bottom; set => _bottom = value; }
        [SingleOrder]
        public virtual double Depth { get => _depth; set => _depth = value; }
        public virtual Fh Shape { get => _shape; set => _shape = value; }
    }

    /// <summary>
    /// Delta, Left, Right and Padding are tagged SingleOrder; Left and Right are not tied to each
    /// other, so a Left of 10 with a Right of 4 is stored unchanged.
    /// </summary>
    public class OffsetEntry : ModelBase, IChainEntry, ComponentHost, IIdentified, IBindable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _label;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _delta;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ValuationHandler _frame;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _left;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _right;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _padding;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FH _priority = FH.Default;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Fh _layout = Fh.Primary;

        /// <inheritdoc/>    
        public override string Label { get => _label;set => _label = value; }
        [SingleOrder]
        public virtual double Delta { get => _delta; set => _delta = value; }
        /// <summary>
        /// Frame is null until assigned, while Priority and Layout start at FH.Default and
        /// Fh.Primary.
        /// </summary>
        public virtual ValuationHandler Frame { get => _frame; set => _frame = value; }
        public virtual FH Priority { get => _priority; set => _priority = value; }
        [SingleOrder]
        public virtual double Left { get => _left; set => _left = value; }
        [SingleOrder]
        public virtual double Right { get => _right; set => _right = value; }
        [SingleOrder]
        public virtual double Padding { get => _padding; set => _padding = value; }
        public virtual Fh Layout { get => _layout; set => _layout = value; }
    }

    /// <summary>
    /// Holds two separate ValuationHandler references, Primary and Secondary, both null at first,
    /// plus a Note string that is also null until set.
    /// </summary>
    public class ExtendedEntry : ModelBase, IChainEntry, ComponentHost, IIdentified, IBindable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _label;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ValuationHandler _primary;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ValuationHandler _secondary;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _score;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _note;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _low;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _high;
        /// <summary>
        /// Mid is a stored field and is not derived from Low and High: after setting Low to 2 and
        /// High to 6, Mid still reads 0 until it is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _mid;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _spread;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _tail;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _extra;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FH _grade = FH.Default;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Fh _state = Fh.Primary;

        /// <inheritdoc/>    
        public override string Label { get => _label;set => _label = value; }
        public virtual ValuationHandler Primary { get => _primary; set => _primary = value; }
        public virtual ValuationHandler Secondary { get => _secondary; set => _secondary = value; }
        [SingleOrder]
        public virtual double Score { get => _score; set => _score = value; }
        public virtual FH Grade { get => _grade; set => _grade = value; }
        public virtual string Note { get => _note; set => _note = value; }
        [SingleOrder]
        public virtual double Low { get => _low; set => _low = value; }
        [SingleOrder]
        public virtual double High { get => _high; set => _high = value; }
        [SingleOrder]
        public virtual double Mid { get => _mid; set => _mid = value; }
        [SingleOrder]
        public virtual double Spread { get => _spread; set => _spread = value; }
        [SingleOrder]
        public virtual double Tail { get => _tail; set => _tail = value; }
        /// <summary>
        /// Extra is the only double in this record without the SingleOrder attribute.
        /// </summary>
        public virtual double Extra { get => _extra; set => _extra = value; }
        /// <summary>
        /// State starts at Fh.Primary and Grade at FH.Default, the same defaults the other records
        /// use.
        /// </summary>
        public virtual Fh State { get => _state; set => _state = value; }
    }
}
