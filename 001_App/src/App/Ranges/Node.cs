/*
 * Defines immutable node records and how they are ordered. Each constructor copies its arguments
 * into readonly fields, and virtual getters expose those fields. Node and BaseNode each implement
 * CompareTo, comparing first by key and then by numeric tie-breakers. Every concrete class that
 * derives from BaseNode adds a fixed group of double values, tagged by attributes on the getters,
 * and passes its shared arguments to the BaseNode constructor. RangedNode and WeightedNode instead
 * pass ten arguments to OrderedRecord and add their own bounds or coefficients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Geometry;
using App.Settings2;
using App.Contracts2;
using App.Contracts3;
namespace App.Ranges
{
    public partial class Node : IMemberList<OrderedRecord>, IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, IDescribed, IMeasureCollection<OrderedRecord>, IDimensionedShape, IMeasureLabeled, IMeasure
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IComparable _primaryKey;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IComparable _secondaryKey;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly Int32 _rank;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _weight;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly ShapeSide _classifier;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _magnitude;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly ShapeKind _kindCode;

        /// <summary>
        /// Filled once at construction from a list copy, so later changes to the source sequence do
        /// not show here, and the wrapper gives callers no way to add or remove items.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IReadOnlyList<OrderedRecord> _children;

        public virtual IComparable PrimaryKey => _primaryKey;

        public virtual IComparable SecondaryKey => _secondaryKey;

        public virtual Int32 Rank => _rank;

        public virtual double Weight => _weight;

        public virtual ShapeSide Classifier => _classifier;

        public virtual double Magnitude => _magnitude;

        public virtual ShapeKind KindCode => _kindCode;

        public virtual IReadOnlyList<OrderedRecord> Children => _children;

        public Node(IComparable primaryKey, IComparable secondaryKey, Int32 rank, double weight, ShapeSide classifier, double magnitude, ShapeKind kindCode, IEnumerable<OrderedRecord> children)
        {
            _primaryKey = primaryKey;
            _secondaryKey = secondaryKey;
            _rank = rank;
            _weight = weight;
            _classifier = classifier;
            _magnitude = magnitude;
            _kindCode = kindCode;
            // ToList enumerates children exactly once; passing null makes ToList throw
            // ArgumentNullException before the field is set.
            _children = new ReadOnlyCollection<OrderedRecord>(children.ToList());
        }

        /// <summary>
        /// Orders by PrimaryKey, then SecondaryKey, then Weight. For example, two Nodes with equal
        /// keys and weights 1.5 and 2.0 give -1 from the first. If other is not a Node or a
        /// subclass, the result comes from comparing type names instead. A null other reaches
        /// other.GetType() and throws NullReferenceException, so callers must not pass null.
        /// </summary>
        public int CompareTo(IOrderable other)
        {
            var node = other as Node;
            // Type-name comparison uses string.CompareTo, which is culture-sensitive. Comparing a
            // Node with an ExtentNode compares "Node" with "ExtentNode" and gives a positive
            // result.
            if (node == null) return GetType().Name.CompareTo(other.GetType().Name);
            // The non-generic IComparable on the key decides the order, so both keys must be
            // mutually comparable. A null PrimaryKey on this node throws here.
            var byPrimary = PrimaryKey.CompareTo(node.PrimaryKey);
            if (byPrimary == 0)
            {
                var bySecondary = SecondaryKey.CompareTo(node.SecondaryKey);
                // double.CompareTo treats NaN as equal to NaN and smaller than every other value,
                // so NaN weights sort first among otherwise equal nodes.
                return bySecondary == 0 ? Weight.CompareTo(node.Weight) : bySecondary;
            }
            return byPrimary;
        }
    }

    /// <summary>
    /// Stores four min/max pairs alongside the ten values handed to OrderedRecord. No check ensures
    /// that a min does not exceed its max.
    /// </summary>
    public class RangedNode : OrderedRecord, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _minX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _maxX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _minY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _maxY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _minZ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _maxZ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _minW;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _maxW;

        /// <summary>
        /// Every bound getter in this class carries the same SettingProfile32 attribute.
        /// </summary>
        [SettingProfile32]
        public virtual double MinX => _minX;

        [SettingProfile32]
        public virtual double MaxX => _maxX;

        [SettingProfile32]
        public virtual double MinY => _minY;

        [SettingProfile32]
        public virtual double MaxY => _maxY;

        [SettingProfile32]
        public virtual double MinZ => _minZ;

        [SettingProfile32]
        public virtual double MaxZ => _maxZ;

        [SettingProfile32]
        public virtual double MinW => _minW;

        [SettingProfile32]
        public virtual double MaxW => _maxW;

        /// <summary>
        /// The first ten arguments go unchanged to the OrderedRecord constructor. The eight bounds
        /// are stored exactly as given, with no validation or reordering.
        /// </summary>
        public RangedNode(IComparable key1, IComparable key2, IComparable key3, IComparable key4, Int32 rank, double weight, ShapeSide side, double magnitude, ShapeKind kind, AxisSet axes, double minX, double maxX, double minY, double maxY, double minZ, double maxZ, double minW, double maxW) : base(key1, key2, key3, key4, rank, weight, side, magnitude, kind, axes)
        {
            _minX = minX;
            _maxX = maxX;
            _minY = minY;
            _maxY = maxY;
            _minZ = minZ;
            _maxZ = maxZ;
            _minW = minW;
            _maxW = maxW;
        }
    }

    /// <summary>
    /// Holds three coefficients on top of the OrderedRecord values. Each coefficient's getter
    /// carries a different attribute: SettingProfile32, SettingProfile02 and SettingProfile15 in
    /// turn.
    /// </summary>
    public class WeightedNode : OrderedRecord, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _alpha;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _beta;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _gamma;

        [SettingProfile32]
        public virtual double Alpha => _alpha;

        [SettingProfile02]
        public virtual double Beta => _beta;

        [SettingProfile15]
        public virtual double Gamma => _gamma;

        /// <summary>
        /// The first ten arguments go to OrderedRecord. Alpha, beta and gamma are stored as passed.
        /// </summary>
        public WeightedNode(IComparable key1, IComparable key2, IComparable key3, IComparable key4, Int32 rank, double weight, ShapeSide side, double magnitude, ShapeKind kind, AxisSet axes, double alpha, double beta, double gamma) : base(key1, key2, key3, key4, rank, weight, side, magnitude, kind, axes)
        {
            _alpha = alpha;
            _beta = beta;
            _gamma = gamma;
        }
    }

    /// <summary>
    /// Holds three lower/upper pairs. The attribute tagging does not follow the pairs: Lower1,
    /// Upper1 and Lower2 carry CountEntry, while Upper2, Lower3 and Upper3 carry NegativeEntry.
    /// </summary>
    public class MeasuredNode : BaseNode, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _lower1;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _upper1;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _lower2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _upper2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _lower3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _upper3;

        [CountEntry]
        public virtual double Lower1 => _lower1;

        [CountEntry]
        public virtual double Upper1 => _upper1;

        [CountEntry]
        public virtual double Lower2 => _lower2;

        /// <summary>
        /// The tag changes from CountEntry to NegativeEntry here, midway through the second pair,
        /// so Lower2 and Upper2 are tagged differently.
        /// </summary>
        [NegativeEntry]
        public virtual double Upper2 => _upper2;

        [NegativeEntry]
        public virtual double Lower3 => _lower3;

        [NegativeEntry]
        public virtual double Upper3 => _upper3;

        /// <summary>
        /// Keys, rank, weight and mode go to BaseNode, which handles ordering. The six bounds are
        /// stored unchecked, so a lower value may exceed its upper value.
        /// </summary>
        public MeasuredNode(IComparable primaryKey, IComparable secondaryKey, Int32 rank, double weight, AxisSet mode, double lower1, double upper1, double lower2, double upper2, double lower3, double upper3) : base(primaryKey, secondaryKey, rank, weight, mode)
        {
            _lower1 = lower1;
            _upper1 = upper1;
            _lower2 = lower2;
            _upper2 = upper2;
            _lower3 = lower3;
            _upper3 = upper3;
        }
    }

    public partial class ExtentNode : BaseNode, IRanged, IBoundsShape, IDimensionedShape, IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, IDescribed, IMeasureLabeled, IMeasure, IMeasurable
    {
        /// <summary>
        /// ExtentNode holds a start/end/mid triple for A and another for B. The A getters carry
        /// SettingProfile05 and the B getters carry TitleEntry. Each mid value is supplied by the
        /// caller rather than computed, so nothing requires it to lie between start and end.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _startA;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _endA;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _midA;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _startB;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _endB;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _midB;

        [SettingProfile05]
        public virtual double StartA => _startA;

        [SettingProfile05]
        public virtual double EndA => _endA;

        [SettingProfile05]
        public virtual double MidA => _midA;

        [TitleEntry]
        public virtual double StartB => _startB;

        [TitleEntry]
        public virtual double EndB => _endB;

        [TitleEntry]
        public virtual double MidB => _midB;

        /// <summary>
        /// Only the five shared arguments reach BaseNode. The six extent values are stored
        /// verbatim.
        /// </summary>
        public ExtentNode(IComparable primaryKey, IComparable secondaryKey, Int32 rank, double weight, AxisSet mode, double startA, double endA, double midA, double startB, double endB, double midB) : base(primaryKey, secondaryKey, rank, weight, mode)
        {
            _startA = startA;
            _endA = endA;
            _midA = midA;
            _startB = startB;
            _endB = endB;
            _midB = midB;
        }
    }

    /// <summary>
    /// Sum, product and ratio are stored as given; nothing in this class derives them from one
    /// another or from other fields. All three getters carry SettingProfile07.
    /// </summary>
    public class PointNode : BaseNode, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _sum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _product;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _ratio;
        
        [SettingProfile07]
        public virtual double Sum => _sum;

        [SettingProfile07]
        public virtual double Product => _product;

        [SettingProfile07]
        public virtual double Ratio => _ratio;

        /// <summary>
        /// Passes keys, rank, weight and mode to BaseNode and keeps the three values unchanged.
        /// </summary>
        public PointNode(IComparable primaryKey, IComparable secondaryKey, Int32 rank, double weight, AxisSet mode, double sum, double product, double ratio) : base(primaryKey, secondaryKey, rank, weight, mode)
        {
            _sum = sum;
            _product = product;
            _ratio = ratio;
        }
    }

    public partial class CompositeNode : BaseNode, IRanged, IBoundsShape, IDimensionedShape, IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, IDescribed, IMeasureLabeled, IMeasure, IMeasurable
    {
        /// <summary>
        /// CompositeNode holds twelve doubles and a CurveKind. Value1 through Value6 carry no
        /// attribute, while Value7 through Value12 carry SettingProfile07, so attribute-driven
        /// handling sees only the second six.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _value1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _value2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _value3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _value4;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _value5;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _value6;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _value7;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _value8;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _value9;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _value10;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _value11;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _value12;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly CurveKind _attachment;

        public virtual double Value1 => _value1;

        public virtual double Value2 => _value2;

        public virtual double Value3 => _value3;

        public virtual double Value4 => _value4;

        public virtual double Value5 => _value5;

        public virtual double Value6 => _value6;

        [SettingProfile07]
        public virtual double Value7 => _value7;

        [SettingProfile07]
        public virtual double Value8 => _value8;

        [SettingProfile07]
        public virtual double Value9 => _value9;

        [SettingProfile07]
        public virtual double Value10 => _value10;

        [SettingProfile07]
        public virtual double Value11 => _value11;

        [SettingProfile07]
        public virtual double Value12 => _value12;

        /// <summary>
        /// Attachment is stored only; no member of this class reads it.
        /// </summary>
        public virtual CurveKind Attachment => _attachment;

        /// <summary>
        /// The twelve values map one to one onto Value1 through Value12 in argument order. Swapping
        /// two arguments at a call site compiles silently because all of them are double.
        /// </summary>
        public CompositeNode(IComparable primaryKey, IComparable secondaryKey, Int32 rank, double weight, AxisSet mode, double value1, double value2, double value3, double value4, double value5, double value6, double value7, double value8, double value9, double value10, double value11, double value12, CurveKind attachment) : base(primaryKey, secondaryKey, rank, weight, mode)
        {
            _value1 = value1;
            _value2 = value2;
            _value3 = value3;
            _value4 = value4;
            _value5 = value5;
            _value6 = value6;
            _value7 = value7;
            _value8 = value8;
            _value9 = value9;
            _value10 = value10;
            _value11 = value11;
            _value12 = value12;
            _attachment = attachment;
        }
    }

    public partial class PairedNode : BaseNode, IRanged, IBoundsShape, IDimensionedShape, IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, IDescribed, IMeasureLabeled, IMeasure, IMeasurable
    {
        /// <summary>
        /// PairedNode holds two front/back/side triples. The first triple's getters carry
        /// SettingProfile05 and the second's carry TitleEntry, the same split as in ExtentNode.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _front1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _back1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _side1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _front2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _back2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _side2;

        [SettingProfile05]
        public virtual double Front1 => _front1;

        [SettingProfile05]
        public virtual double Back1 => _back1;

        [SettingProfile05]
        public virtual double Side1 => _side1;

        [TitleEntry]
        public virtual double Front2 => _front2;

        [TitleEntry]
        public virtual double Back2 => _back2;

        [TitleEntry]
        public virtual double Side2 => _side2;

        /// <summary>
        /// Keys, rank, weight and mode go to BaseNode. The six triple values are stored unchanged.
        /// </summary>
        public PairedNode(IComparable primaryKey, IComparable secondaryKey, Int32 rank, double weight, AxisSet mode, double front1, double back1, double side1, double front2, double back2, double side2) : base(primaryKey, secondaryKey, rank, weight, mode)
        {
            _front1 = front1;
            _back1 = back1;
            _side1 = side1;
            _front2 = front2;
            _back2 = back2;
            _side2 = side2;
        }
    }

    public partial class ScaledNode : BaseNode, IPointShape, IDimensionedShape, IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, IDescribed, IMeasureLabeled, IMeasure, IMeasurable
    {
        /// <summary>
        /// ScaledNode holds a bias triple tagged SettingProfile01 and a gain triple tagged
        /// SettingProfile13. The values are only stored; this class never applies a gain or bias to
        /// anything.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _bias1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _bias2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _bias3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _gain1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _gain2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _gain3;

        [SettingProfile01]
        public virtual double Bias1 => _bias1;

        [SettingProfile01]
        public virtual double Bias2 => _bias2;

        [SettingProfile01]
        public virtual double Bias3 => _bias3;

        [SettingProfile13]
        public virtual double Gain1 => _gain1;

        [SettingProfile13]
        public virtual double Gain2 => _gain2;

        [SettingProfile13]
        public virtual double Gain3 => _gain3;

        /// <summary>
        /// The arguments are stored in the order bias1, bias2, bias3, gain1, gain2, gain3, so bias
        /// and gain are not interleaved.
        /// </summary>
        public ScaledNode(IComparable primaryKey, IComparable secondaryKey, Int32 rank, double weight, AxisSet mode, double bias1, double bias2, double bias3, double gain1, double gain2, double gain3) : base(primaryKey, secondaryKey, rank, weight, mode)
        {
            _bias1 = bias1;
            _bias2 = bias2;
            _bias3 = bias3;
            _gain1 = gain1;
            _gain2 = gain2;
            _gain3 = gain3;
        }
    }

    public abstract partial class BaseNode : IDimensionedShape, IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, IDescribed, IMeasureLabeled, IMeasure, IBaseNode
    {
        /// <summary>
        /// BaseNode supplies the keys, rank, weight, mode and ordering shared by every class here
        /// that derives from it. Subclasses add only their own values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IComparable _primaryKey;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IComparable _secondaryKey;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly Int32 _rank;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly double _weight;

        /// <summary>
        /// This initializer runs before the constructor body, which then assigns mode. A node built
        /// through that constructor therefore holds the mode it was given, not Standard.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly AxisSet _mode = AxisSet.Standard;

        public virtual IComparable PrimaryKey => _primaryKey;

        public virtual IComparable SecondaryKey => _secondaryKey;

        public virtual Int32 Rank => _rank;

        public virtual double Weight => _weight;

        public virtual AxisSet Mode => _mode;

        /// <summary>
        /// Stores the arguments without checks. Null keys are accepted here but make CompareTo
        /// throw when this node is the one being compared.
        /// </summary>
        public BaseNode(IComparable primaryKey, IComparable secondaryKey, Int32 rank, double weight, AxisSet mode)
        {
            _primaryKey = primaryKey;
            _secondaryKey = secondaryKey;
            _rank = rank;
            _weight = weight;
            _mode = mode;
        }

        /// <summary>
        /// Compares four levels in turn: PrimaryKey, SecondaryKey, Rank, then Weight. For example,
        /// equal keys with ranks 2 and 5 give -1 before Weight is ever read. Different subclasses
        /// such as PointNode and ScaledNode compare by these fields, not by type. Two nodes that
        /// match on all four levels return 0 even when their subclass values differ.
        /// </summary>
        public int CompareTo(IOrderable other)
        {
            var node = other as BaseNode;
            // Node does not derive from BaseNode, so comparing against a Node falls back to
            // type-name order. A null other throws NullReferenceException here.
            if (node == null) return GetType().Name.CompareTo(other.GetType().Name);
            var byPrimary = PrimaryKey.CompareTo(node.PrimaryKey);
            if (byPrimary == 0)
            {
                var bySecondary = SecondaryKey.CompareTo(node.SecondaryKey);
                if (bySecondary == 0)
                {
                    // Int32.CompareTo returns -1, 0 or 1, so this tie-break cannot overflow the
                    // way subtracting ranks could.
                    var byRank = Rank.CompareTo(node.Rank);
                    // Weight is the last tie-break and follows double.CompareTo, so NaN weights
                    // sort before every number.
                    return byRank == 0 ? Weight.CompareTo(node.Weight) : byRank;
                }
                return bySecondary;
            }
            return byPrimary;
        }
    }
}
