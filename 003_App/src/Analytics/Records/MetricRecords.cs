/*
 * Three immutable record types built on RankedRecord, each passing the shared first key, second
 * key, rank, weight, measure and order straight to RankedRecord's constructor before storing its
 * own values. MetricRecord adds nine doubles, all tagged RuleSigma. LabeledMetricRecord adds two
 * strings, a count and thirteen doubles, and ExtendedLabeledRecord adds two strings, an index and
 * sixteen doubles. Every added value lives in a readonly field assigned once in the constructor
 * and exposed through a virtual getter, so instances do not change after construction.
 */
#pragma warning disable

using System;
using Newtonsoft.Json;
using Annotations4;
using Annotations5;

namespace Analytics.Records
{
    /// <summary>
    /// Bias and Limit here are separate from the same-named members of DetailedRecord and
    /// LabeledMetricRecord; each class stores its own value.
    /// </summary>
    public class MetricRecord : RankedRecord, IWeighted, IComparableSample
    {
        private readonly double _scale;
        private readonly double _offset;
        private readonly double _factor;
        private readonly double _bias;
        private readonly double _limit;

        /// <summary>
        /// The second group of four sits apart from the first five but is stored, tagged and
        /// exposed the same way.
        /// </summary>
        private readonly double _gain;
        private readonly double _span;
        private readonly double _cap;
        private readonly double _rate;

        [RuleSigma]
        public virtual double Scale { get { return _scale; } }

        [RuleSigma]
        public virtual double Offset { get { return _offset; } }

        [RuleSigma]
        public virtual double Factor { get { return _factor; } }

        [RuleSigma]
        public virtual double Bias { get { return _bias; } }

        [RuleSigma]
        public virtual double Limit { get { return _limit; } }

        [RuleSigma]
        public virtual double Gain { get { return _gain; } }

        [RuleSigma]
        public virtual double Span { get { return _span; } }

        [RuleSigma]
        public virtual double Cap { get { return _cap; } }

        [RuleSigma]
        public virtual double Rate { get { return _rate; } }

        /// <summary>
        /// Arguments fill RankedRecord and then this class in declared order: the first six,
        /// through measure and order, go to the base, and scale through rate are kept here. Nothing
        /// checks ranges or NaN, so, for example, a cap below the limit is stored unchanged.
        /// </summary>
        public MetricRecord(IComparable firstKey, IComparable secondKey, int rank, double weight, double measure, int order, double scale, double offset, double factor, double bias, double limit, double gain, double span, double cap, double rate)
            : base(firstKey, secondKey, rank, weight, measure, order)
        {
            _scale = scale;
            _offset = offset;
            _factor = factor;
            _bias = bias;
            _limit = limit;
            _gain = gain;
            _span = span;
            _cap = cap;
            _rate = rate;
        }
    }

    /// <summary>
    /// None of the sixteen added members carry an attribute, unlike the RuleSigma-tagged members of
    /// MetricRecord.
    /// </summary>
    public class LabeledMetricRecord : RankedRecord, IWeighted, IComparableSample
    {
        private readonly string _label;
        private readonly string _code;
        private readonly int _count;
        private readonly double _width;
        private readonly double _height;
        private readonly double _depth;
        private readonly double _margin;
        private readonly double _padding;
        private readonly double _spacing;
        private readonly double _sweep;
        private readonly double _stride;
        private readonly double _extent;
        private readonly double _inset;
        private readonly double _reach;
        private readonly double _gap;
        private readonly double _limit;

        public virtual string Label { get { return _label; } }

        public virtual string Code { get { return _code; } }

        public virtual int Count { get { return _count; } }

        public virtual double Width { get { return _width; } }

        public virtual double Height { get { return _height; } }

        public virtual double Depth { get { return _depth; } }

        public virtual double Margin { get { return _margin; } }

        public virtual double Padding { get { return _padding; } }

        public virtual double Spacing { get { return _spacing; } }

        public virtual double Sweep { get { return _sweep; } }

        public virtual double Stride { get { return _stride; } }

        public virtual double Extent { get { return _extent; } }

        public virtual double Inset { get { return _inset; } }

        public virtual double Reach { get { return _reach; } }

        public virtual double Gap { get { return _gap; } }

        public virtual double Limit { get { return _limit; } }

        /// <summary>
        /// The twenty-two parameters mix strings, ints and doubles. Where the type changes, a
        /// shifted argument fails to compile, but any two of the thirteen trailing doubles can be
        /// swapped unnoticed. Label and code are stored as given, null or empty included, and count
        /// is not checked, so it may be negative.
        /// </summary>
        public LabeledMetricRecord(IComparable firstKey, IComparable secondKey, int rank, double weight, double measure, int order, string label, string code, int count, double width, double height, double depth, double margin, double padding, double spacing, double sweep, double stride, double extent, double inset, double reach, double gap, double limit)
            : base(firstKey, secondKey, rank, weight, measure, order)
        {
            _label = label;
            _code = code;
            _count = count;
            _width = width;
            _height = height;
            _depth = depth;
            _margin = margin;
            _padding = padding;
            _spacing = spacing;
            _sweep = sweep;
            _stride = stride;
            _extent = extent;
            _inset = inset;
            _reach = reach;
            _gap = gap;
            _limit = limit;
        }
    }

    /// <summary>
    /// The largest of the three, with nineteen values of its own; the only int among them is Index,
    /// stored and exposed like the others.
    /// </summary>
    public class ExtendedLabeledRecord : RankedRecord, IWeighted, IComparableSample
    {
        private readonly string _title;
        private readonly string _heading;
        private readonly int _index;
        private readonly double _ratio;
        private readonly double _bound;
        private readonly double _shift;
        private readonly double _pitch;
        private readonly double _yaw;
        private readonly double _roll;
        private readonly double _scope;
        private readonly double _tilt;
        private readonly double _phase;
        private readonly double _angle;
        private readonly double _radius;
        private readonly double _vertex;
        private readonly double _edge;
        private readonly double _anchor;
        private readonly double _knot;
        private readonly double _hinge;

        public virtual string Title { get { return _title; } }

        public virtual string Heading { get { return _heading; } }

        public virtual int Index { get { return _index; } }

        public virtual double Ratio { get { return _ratio; } }

        public virtual double Bound { get { return _bound; } }

        public virtual double Shift { get { return _shift; } }

        public virtual double Pitch { get { return _pitch; } }

        public virtual double Yaw { get { return _yaw; } }

        public virtual double Roll { get { return _roll; } }

        public virtual double Scope { get { return _scope; } }

        public virtual double Tilt { get { return _tilt; } }

        public virtual double Phase { get { return _phase; } }

        public virtual double Angle { get { return _angle; } }

        public virtual double Radius { get { return _radius; } }

        public virtual double Vertex { get { return _vertex; } }

        public virtual double Edge { get { return _edge; } }

        public virtual double Anchor { get { return _anchor; } }

        public virtual double Knot { get { return _knot; } }

        public virtual double Hinge { get { return _hinge; } }

        /// <summary>
        /// Angle-like values such as pitch, yaw, roll, tilt, phase and angle are stored raw, with
        /// no unit conversion or wrapping, so 370 stays 370 rather than becoming 10.
        /// </summary>
        public ExtendedLabeledRecord(IComparable firstKey, IComparable secondKey, int rank, double weight, double measure, int order, string title, string heading, int index, double ratio, double bound, double shift, double pitch,
            double yaw, double roll, double scope, double tilt, double phase, double angle, double radius, double vertex, double edge, double anchor, double knot, double hinge)
            : base(firstKey, secondKey, rank, weight, measure, order)
        {
            // Assignments follow parameter order one to one. Adding a value means adding a
            // parameter, a readonly field, an assignment here and a getter; a field left
            // unassigned keeps its default of 0 or null.
            _title = title;
            _heading = heading;
            _index = index;
            _ratio = ratio;
            _bound = bound;
            _shift = shift;
            _pitch = pitch;
            _yaw = yaw;
            _roll = roll;
            _scope = scope;
            _tilt = tilt;
            _phase = phase;
            _angle = angle;
            _radius = radius;
            _vertex = vertex;
            _edge = edge;
            _anchor = anchor;
            _knot = knot;
            _hinge = hinge;
        }
    }
}
