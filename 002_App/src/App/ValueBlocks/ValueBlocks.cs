/*
 * Holds immutable carriers that each implement ShapeSpecs.BaseTrackSpec: eight classes store four,
 * five, six or eight doubles named Value1 onward, and one stores a Geometry.Shapes.Detail with two
 * doubles. The constructor sets each value once into a readonly field, and a virtual getter reads
 * it back. Thickness and Width are implemented explicitly, so they are visible only through a
 * BaseTrackSpec reference. In the numbered classes they return the last two values, and in the
 * tagged class both return 0.0. The order in which fields are declared never changes which
 * argument fills which value.
 */
namespace App.ValueBlocks
{
    /// <summary>
    /// Six readonly doubles, of which the last two also serve as the track spec's Thickness and
    /// Width. All six can be read directly, and nothing can change them after construction.
    /// </summary>
    public class SixValueBlock : ModelBases.DataEntityBase, ShapeSpecs.BaseTrackSpec, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed
    {
        /// <summary>
        /// The debugger attribute hides each backing field, so a debugger shows only the Value
        /// properties rather than each value twice.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value1;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value1 => value1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value2;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value2 => value2;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value3;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value3 => value3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value4;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value4 => value4;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value5;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value5 => value5;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value6;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value6 => value6;
        /// <summary>
        /// Arguments map by position: a is Value1 through f is Value6. No range or NaN checks are
        /// made, so any double, including NaN or infinity, is stored as given.
        /// </summary>
        /// <summary>The thickness and the bend radius the design checks read, as the profile builder uses them.</summary>
        double ShapeSpecs.BaseTrackSpec.Thickness => Value5;
        /// <summary>
        /// Width reads Value6, and the Thickness just above reads Value5. For example, new
        /// SixValueBlock(1, 2, 3, 4, 5, 6) seen as a BaseTrackSpec reports Thickness 5 and Width 6.
        /// </summary>
        double ShapeSpecs.BaseTrackSpec.Width => Value6;
        /// <summary>
        /// All fields are readonly, so this is the only place they are assigned. Any changed value
        /// needs a new instance.
        /// </summary>
        public SixValueBlock(double a, double b, double c, double d, double e, double f)
        {
            value1 = a;
            value2 = b;
            value3 = c;
            value4 = d;
            value5 = e;
            value6 = f;
        }
    }
    /// <summary>
    /// Same pattern with eight values, but Value7 and Value8 feed the track spec instead of Value5
    /// and Value6. Value1 through Value6 are stored and exposed, but the interface never reads
    /// them.
    /// </summary>
    public class EightValueBlock : ModelBases.DataEntityBase, ShapeSpecs.BaseTrackSpec, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value1;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value1 => value1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value2;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value2 => value2;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value3;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value3 => value3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value4;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value4 => value4;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value5;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value5 => value5;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value6;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value6 => value6;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value7;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value7 => value7;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value8;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value8 => value8;
        /// <summary>
        /// Arguments map by position: a is Value1 through h is Value8. Nothing is validated or
        /// normalised.
        /// </summary>
        /// <summary>The thickness and the bend radius the design checks read, as the profile builder uses them.</summary>
        double ShapeSpecs.BaseTrackSpec.Thickness => Value7;
        /// <summary>
        /// Example: new EightValueBlock(1, 2, 3, 4, 5, 6, 7, 8) read through BaseTrackSpec gives
        /// Thickness 7 and Width 8.
        /// </summary>
        double ShapeSpecs.BaseTrackSpec.Width => Value8;
        /// <summary>
        /// Assigns each readonly field exactly once. Argument g becomes Thickness and h becomes
        /// Width as the interface sees them.
        /// </summary>
        public EightValueBlock(double a, double b, double c, double d, double e, double f, double g, double h)
        {
            value1 = a;
            value2 = b;
            value3 = c;
            value4 = d;
            value5 = e;
            value6 = f;
            value7 = g;
            value8 = h;
        }
    }
    /// <summary>
    /// Stores the same six values as SixValueBlock with the same Thickness and Width mapping. The
    /// two are distinct types, so one can't be passed where the other is expected, and neither
    /// declares a conversion to the other.
    /// </summary>
    public class SixValueRecord : ModelBases.DataEntityBase, ShapeSpecs.BaseTrackSpec, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value1;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value1 => value1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value2;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value2 => value2;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value3;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value3 => value3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value4;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value4 => value4;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value5;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value5 => value5;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value6;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value6 => value6;
        /// <summary>
        /// Arguments map by position: a is Value1 through f is Value6, with no validation.
        /// </summary>
        /// <summary>The thickness and the bend radius the design checks read, as the profile builder uses them.</summary>
        double ShapeSpecs.BaseTrackSpec.Thickness => Value5;
        /// <summary>
        /// Read as a BaseTrackSpec, Value5 is Thickness and Value6 is Width. For example, arguments
        /// (0, 0, 0, 0, 2.5, 40) give Thickness 2.5 and Width 40.
        /// </summary>
        double ShapeSpecs.BaseTrackSpec.Width => Value6;
        /// <summary>
        /// The readonly fields make every instance fixed once it is built.
        /// </summary>
        public SixValueRecord(double a, double b, double c, double d, double e, double f)
        {
            value1 = a;
            value2 = b;
            value3 = c;
            value4 = d;
            value5 = e;
            value6 = f;
        }
    }
    /// <summary>
    /// Eight-value counterpart of SixValueRecord, laid out and mapped like EightValueBlock: Value7
    /// backs Thickness and Value8 backs Width.
    /// </summary>
    public class EightValueRecord : ModelBases.DataEntityBase, ShapeSpecs.BaseTrackSpec, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value1;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value1 => value1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value2;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value2 => value2;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value3;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value3 => value3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value4;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value4 => value4;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value5;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value5 => value5;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value6;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value6 => value6;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value7;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value7 => value7;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value8;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value8 => value8;
        /// <summary>
        /// Arguments map by position: a is Value1 through h is Value8, with no validation.
        /// </summary>
        /// <summary>The thickness and the bend radius the design checks read, as the profile builder uses them.</summary>
        double ShapeSpecs.BaseTrackSpec.Thickness => Value7;
        /// <summary>
        /// Through a BaseTrackSpec reference, (1, 2, 3, 4, 5, 6, 7.5, 20) reports Thickness 7.5 and
        /// Width 20. Value1 through Value6 are reachable only through the class's own getters.
        /// </summary>
        double ShapeSpecs.BaseTrackSpec.Width => Value8;
        /// <summary>
        /// Arguments are stored unchanged, so a NaN given for g or h passes straight through to
        /// Thickness or Width.
        /// </summary>
        public EightValueRecord(double a, double b, double c, double d, double e, double f, double g, double h)
        {
            value1 = a;
            value2 = b;
            value3 = c;
            value4 = d;
            value5 = e;
            value6 = f;
            value7 = g;
            value8 = h;
        }
    }
    /// <summary>
    /// Declares its odd-numbered values first and its even-numbered ones after. Every name still
    /// reads its own field, so Value1 to Value6 behave as in SixValueBlock.
    /// </summary>
    public class SixValuePair : ModelBases.DataEntityBase, ShapeSpecs.BaseTrackSpec, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value1;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value1 => value1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value3;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value3 => value3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value5;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value5 => value5;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value2;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value2 => value2;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value4;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value4 => value4;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value6;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value6 => value6;
        /// <summary>
        /// The constructor ignores the declaration order: a goes to Value1, b to Value2, and so on.
        /// For example, (1, 2, 3, 4, 5, 6) gives Value2 == 2 even though Value2 is declared fourth.
        /// </summary>
        /// <summary>The thickness and the bend radius the design checks read, as the profile builder uses them.</summary>
        double ShapeSpecs.BaseTrackSpec.Thickness => Value5;
        /// <summary>
        /// Thickness is Value5 (argument e) and Width is Value6 (argument f), whatever the
        /// declaration order. For (1, 2, 3, 4, 5, 6) they are 5 and 6.
        /// </summary>
        double ShapeSpecs.BaseTrackSpec.Width => Value6;
        /// <summary>
        /// The assignments name fields, not positions, so reordering the field declarations can't
        /// shift which argument lands where.
        /// </summary>
        public SixValuePair(double a, double b, double c, double d, double e, double f)
        {
            value1 = a;
            value2 = b;
            value3 = c;
            value4 = d;
            value5 = e;
            value6 = f;
        }
    }
    /// <summary>
    /// Four values declared in the order 1, 3, 2, 4. With only four, the third and fourth serve as
    /// Thickness and Width, which leaves Value1 and Value2 outside the interface.
    /// </summary>
    public class FourValueBlock : ModelBases.DataEntityBase, ShapeSpecs.BaseTrackSpec, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value1;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value1 => value1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value3;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value3 => value3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value2;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value2 => value2;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value4;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value4 => value4;
        /// <summary>
        /// Arguments still map numerically: a is Value1, b is Value2, c is Value3, d is Value4. So
        /// (10, 20, 30, 40) gives Value3 == 30.
        /// </summary>
        /// <summary>The thickness and the bend radius the design checks read, as the profile builder uses them.</summary>
        double ShapeSpecs.BaseTrackSpec.Thickness => Value3;
        /// <summary>
        /// Through a BaseTrackSpec reference, (10, 20, 30, 40) reports Thickness 30 and Width 40.
        /// </summary>
        double ShapeSpecs.BaseTrackSpec.Width => Value4;
        /// <summary>
        /// Each field is assigned once. Argument c is the thickness and d the width as the
        /// interface sees them.
        /// </summary>
        public FourValueBlock(double a, double b, double c, double d)
        {
            value1 = a;
            value2 = b;
            value3 = c;
            value4 = d;
        }
    }
    /// <summary>
    /// Five values, declared odd-numbered first. Its interface mapping sits one lower than in the
    /// six-value classes: Value4 is Thickness and Value5 is Width.
    /// </summary>
    public class FiveValueBlock : ModelBases.DataEntityBase, ShapeSpecs.BaseTrackSpec, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value1;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value1 => value1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value3;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value3 => value3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value5;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value5 => value5;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value2;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value2 => value2;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value4;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value4 => value4;
        /// <summary>
        /// Arguments map numerically, a through e onto Value1 through Value5, whatever the
        /// declaration order.
        /// </summary>
        /// <summary>The thickness and the bend radius the design checks read, as the profile builder uses them.</summary>
        double ShapeSpecs.BaseTrackSpec.Thickness => Value4;
        /// <summary>
        /// Example: (1, 2, 3, 4, 5) gives Thickness 4 and Width 5, whereas a six-value class given
        /// the same first five arguments would report 5 as Thickness.
        /// </summary>
        double ShapeSpecs.BaseTrackSpec.Width => Value5;
        /// <summary>
        /// Arguments are stored without checks, so zero or negative values reach the interface
        /// unchanged.
        /// </summary>
        public FiveValueBlock(double a, double b, double c, double d, double e)
        {
            value1 = a;
            value2 = b;
            value3 = c;
            value4 = d;
            value5 = e;
        }
    }
    /// <summary>
    /// Declares its even-numbered values first, then the odd ones. As in the other six-value
    /// classes, Value5 and Value6 back Thickness and Width.
    /// </summary>
    public class SixValueTuple : ModelBases.DataEntityBase, ShapeSpecs.BaseTrackSpec, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value2;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value2 => value2;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value4;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value4 => value4;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value6;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value6 => value6;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value1;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value1 => value1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value3;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value3 => value3;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double value5;
        [Geometry.Metadata.ValueSet05]
        public virtual double Value5 => value5;
        /// <summary>
        /// Arguments map numerically, a through f onto Value1 through Value6. The even-first
        /// declaration order does not affect the parameter order.
        /// </summary>
        /// <summary>The thickness and the bend radius the design checks read, as the profile builder uses them.</summary>
        double ShapeSpecs.BaseTrackSpec.Thickness => Value5;
        /// <summary>
        /// (1, 2, 3, 4, 5, 6) still gives Thickness 5 and Width 6, because the explicit getters
        /// name Value5 and Value6 rather than a declaration slot.
        /// </summary>
        double ShapeSpecs.BaseTrackSpec.Width => Value6;
        /// <summary>
        /// Assigns by field name, so argument a fills value1 even though value1 is declared fourth.
        /// </summary>
        public SixValueTuple(double a, double b, double c, double d, double e, double f)
        {
            value1 = a;
            value2 = b;
            value3 = c;
            value4 = d;
            value5 = e;
            value6 = f;
        }
    }
    /// <summary>
    /// Carries a Geometry.Shapes.Detail plus two doubles instead of numbered values. It meets
    /// BaseTrackSpec with constants, so any code reading Thickness or Width through the interface
    /// sees 0.0 for every instance, whatever Weight and Offset hold.
    /// </summary>
    public class TaggedValueBlock : ModelBases.DataEntityBase, ShapeSpecs.BaseTrackSpec, ModelBases.IDescribed, ModelBases.IIdentified, ModelBases.IAttributed
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Geometry.Shapes.Detail tag;
        public virtual Geometry.Shapes.Detail Tag => tag;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double weight;
        [Geometry.Metadata.ValueSet05]
        public virtual double Weight => weight;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double offset;
        [Geometry.Metadata.ValueSet05]
        public virtual double Offset => offset;
        /// <summary>
        /// Parameter order is tag, weight, offset. A null tag is accepted and stored as is.
        /// </summary>
        /// <summary>The profile is stored, so the block has no thickness or bend radius of its own.</summary>
        double ShapeSpecs.BaseTrackSpec.Thickness => 0.0;
        /// <summary>
        /// Width, like the Thickness just above, is a constant 0.0. Weight and Offset never feed
        /// into either.
        /// </summary>
        double ShapeSpecs.BaseTrackSpec.Width => 0.0;
        /// <summary>
        /// Argument b becomes Weight and c becomes Offset. For example, (detail, 1.5, -2) stores
        /// Weight 1.5 and Offset -2.
        /// </summary>
        public TaggedValueBlock(Geometry.Shapes.Detail a, double b, double c)
        {
            tag = a;
            weight = b;
            offset = c;
        }
    }
}
