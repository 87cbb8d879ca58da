/*
 * Defines small data-holder classes that each derive from Attribute2 and implement IRecord.
 * CoefficientSet is the one immutable type: its thirteen values are fixed by its constructor and
 * exposed through read-only virtual properties. Every other class is a mutable set of properties
 * with a parameterless constructor and field-initializer defaults, so it can be created empty and
 * filled by setting properties one at a time. No type here validates, clamps or relates its values
 * to each other, and none calls another, so any rule between fields is left to the code that uses
 * them. Every backing field is hidden from the debugger, so inspectors show only the public
 * properties.
 */
using System.Diagnostics;
using App.Contracts3;

namespace App.Profiles
{
    /// <summary>
    /// Holds thirteen doubles fixed at construction. There are no setters, so an instance cannot
    /// change after it is built, and different values need a new instance. It is the only class
    /// here that also implements IDescribed.
    /// </summary>
    public class CoefficientSet : Attribute2, IRecord, IDescribed
    {
        /// <summary>
        /// Each backing field is readonly and marked DebuggerBrowsable Never, so the debugger lists
        /// the CoefficientA to CoefficientM properties instead of showing every value twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double coefficientA;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double coefficientB;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double coefficientC;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double coefficientD;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double coefficientE;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double coefficientF;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double coefficientG;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double coefficientH;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double coefficientI;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double coefficientJ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double coefficientK;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double coefficientL;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double coefficientM;

        /// <summary>
        /// The getters are virtual, so a derived class can return a substituted or computed value.
        /// Code reading through the property then sees the override, while the stored field keeps
        /// what the constructor received.
        /// </summary>
        public virtual double CoefficientA => coefficientA;

        public virtual double CoefficientB => coefficientB;

        public virtual double CoefficientC => coefficientC;

        public virtual double CoefficientD => coefficientD;

        public virtual double CoefficientE => coefficientE;

        public virtual double CoefficientF => coefficientF;

        public virtual double CoefficientG => coefficientG;

        public virtual double CoefficientH => coefficientH;

        public virtual double CoefficientI => coefficientI;

        public virtual double CoefficientJ => coefficientJ;

        public virtual double CoefficientK => coefficientK;

        public virtual double CoefficientL => coefficientL;

        public virtual double CoefficientM => coefficientM;

        /// <summary>
        /// Arguments are taken by position and stored one to one: a goes to CoefficientA, b to
        /// CoefficientB, and so on through m to CoefficientM. For example, new CoefficientSet(1, 2,
        /// ...) makes CoefficientA 1 and CoefficientB 2. Nothing is checked, so NaN, infinities and
        /// negative values are stored as given. Swapping two of the thirteen same-typed arguments
        /// still compiles, which makes named arguments (a: ..., b: ...) easier to check at call
        /// sites.
        /// </summary>
        public CoefficientSet(double a, double b, double c, double d, double e, double f, double g, double h, double i, double j, double k, double l, double m)
        {
            // These assignments are the only writes to the readonly fields, because the language
            // permits them only in a constructor or initializer.
            coefficientA = a;
            coefficientB = b;
            coefficientC = c;
            coefficientD = d;
            coefficientE = e;
            coefficientF = f;
            coefficientG = g;
            coefficientH = h;
            coefficientI = i;
            coefficientJ = j;
            coefficientK = k;
            coefficientL = l;
            coefficientM = m;
        }
    }
    /// <summary>
    /// A mutable range made of a lower bound, an upper bound and a step count, all zero by default.
    /// Code that relies on an ordered range or a positive step count must check these before use.
    /// </summary>
    public class RangeSettings : Attribute2, IRecord
    {
        /// <summary>
        /// With zero defaults, a new instance describes a range from 0 to 0 with 0 steps until both
        /// bounds and Steps are set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double lowerBound = 0.0;

        /// <summary>
        /// Setting LowerBound above UpperBound is accepted. For example, LowerBound 5 with
        /// UpperBound 2 is stored as is, so any code that needs an ordered range must swap or
        /// reject the values itself.
        /// </summary>
        public virtual double LowerBound
        {
            get
            {
                return lowerBound;
            }
            set
            {
                lowerBound = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double upperBound = 0.0;

        public virtual double UpperBound
        {
            get
            {
                return upperBound;
            }
            set
            {
                upperBound = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int steps = 0;

        /// <summary>
        /// Steps is an int while the bounds are doubles. Assigning it from a computed double needs
        /// an explicit cast, which truncates toward zero, so 4.9 becomes 4. Zero and negative
        /// counts are stored without complaint.
        /// </summary>
        public virtual int Steps
        {
            get
            {
                return steps;
            }
            set
            {
                steps = value;
            }
        }

        /// <summary>
        /// The constructor leaves all three values at their field defaults. Callers configure the
        /// instance through the setters, for example with an object initializer.
        /// </summary>
        public RangeSettings()
        {
        }
    }
    /// <summary>
    /// Two strings whose starting value comes from Resources.StringTable.Text010(). The setters
    /// accept any string, null included, so readers cannot assume Title or Subtitle is non-null
    /// after an assignment.
    /// </summary>
    public class LabelPair : Attribute2, IRecord
    {
        /// <summary>
        /// The initializer runs before the constructor body on every construction. The resource
        /// lookup therefore happens for each field of each new instance, even when the caller
        /// overwrites the value right afterwards.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string title = Resources.StringTable.Text010();

        public virtual string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string subtitle = Resources.StringTable.Text010();

        public virtual string Subtitle
        {
            get
            {
                return subtitle;
            }
            set
            {
                subtitle = value;
            }
        }

        public LabelPair()
        {
        }
    }
    /// <summary>
    /// Weight and Bias both start at 0.0 and are set independently. Nothing here combines them, so
    /// how they are applied is decided by the caller.
    /// </summary>
    public class WeightPair : Attribute2, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight = 0.0;

        public virtual double Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double bias = 0.0;

        /// <summary>
        /// Bias has no link to Weight, so setting one never resets or rescales the other.
        /// </summary>
        public virtual double Bias
        {
            get
            {
                return bias;
            }
            set
            {
                bias = value;
            }
        }

        public WeightPair()
        {
        }
    }
    /// <summary>
    /// Three ratios with nonzero defaults of 0.49, 0.227 and 0.372. The setters do not keep them
    /// within 0 to 1 or tie them to each other, so changing RedRatio leaves GreenRatio and
    /// BlueRatio as they were.
    /// </summary>
    public class ColorRatios : Attribute2, IRecord
    {
        /// <summary>
        /// The defaults are literal doubles in the field initializers, and a new instance carries
        /// them until a setter replaces them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double redRatio = 0.49;

        public virtual double RedRatio
        {
            get
            {
                return redRatio;
            }
            set
            {
                redRatio = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double greenRatio = 0.227;

        public virtual double GreenRatio
        {
            get
            {
                return greenRatio;
            }
            set
            {
                greenRatio = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double blueRatio = 0.372;

        public virtual double BlueRatio
        {
            get
            {
                return blueRatio;
            }
            set
            {
                blueRatio = value;
            }
        }

        public ColorRatios()
        {
        }
    }
    /// <summary>
    /// StartOffset and EndOffset default to 0.0 and are set independently. Nothing requires
    /// StartOffset to come before EndOffset, or either of them to be nonnegative.
    /// </summary>
    public class OffsetPair : Attribute2, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double startOffset = 0.0;

        public virtual double StartOffset
        {
            get
            {
                return startOffset;
            }
            set
            {
                startOffset = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double endOffset = 0.0;

        public virtual double EndOffset
        {
            get
            {
                return endOffset;
            }
            set
            {
                endOffset = value;
            }
        }

        public OffsetPair()
        {
        }
    }
    /// <summary>
    /// All three scales default to 0.0, not 1.0. An instance read before its setters are called
    /// therefore holds zero on each axis, and any product with these values is zero.
    /// </summary>
    public class TripleScale : Attribute2, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double scaleX = 0.0;

        public virtual double ScaleX
        {
            get
            {
                return scaleX;
            }
            set
            {
                scaleX = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double scaleY = 0.0;

        public virtual double ScaleY
        {
            get
            {
                return scaleY;
            }
            set
            {
                scaleY = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double scaleZ = 0.0;

        public virtual double ScaleZ
        {
            get
            {
                return scaleZ;
            }
            set
            {
                scaleZ = value;
            }
        }

        public TripleScale()
        {
        }
    }
    /// <summary>
    /// The fields are declared in the order minimum, maximum, middle. The setters do not keep
    /// MinLimit at or below MaxLimit, or MidLimit between the two, and all three start at 0.0.
    /// </summary>
    public class TripleLimit : Attribute2, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double minLimit = 0.0;

        public virtual double MinLimit
        {
            get
            {
                return minLimit;
            }
            set
            {
                minLimit = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double maxLimit = 0.0;

        public virtual double MaxLimit
        {
            get
            {
                return maxLimit;
            }
            set
            {
                maxLimit = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double midLimit = 0.0;

        public virtual double MidLimit
        {
            get
            {
                return midLimit;
            }
            set
            {
                midLimit = value;
            }
        }

        public TripleLimit()
        {
        }
    }
    /// <summary>
    /// A lower and an upper limit, both 0.0 by default, with no ordering check between them. This
    /// has the same shape as the first two members of TripleLimit.
    /// </summary>
    public class PairLimit : Attribute2, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double lowerLimit = 0.0;

        public virtual double LowerLimit
        {
            get
            {
                return lowerLimit;
            }
            set
            {
                lowerLimit = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double upperLimit = 0.0;

        public virtual double UpperLimit
        {
            get
            {
                return upperLimit;
            }
            set
            {
                upperLimit = value;
            }
        }

        public PairLimit()
        {
        }
    }
    public partial class TextFields : Attribute2, IRecord
    {
        /// <summary>
        /// Name, Label, Code and Tag each start from a separate call to
        /// Resources.StringTable.Text010() at construction and are replaced independently. None of
        /// them is checked for null, emptiness or uniqueness.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name = Resources.StringTable.Text010();

        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string label = Resources.StringTable.Text010();

        public virtual string Label
        {
            get
            {
                return label;
            }
            set
            {
                label = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string code = Resources.StringTable.Text010();

        public virtual string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string tag = Resources.StringTable.Text010();

        public virtual string Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }

        /// <summary>
        /// The constructor body is empty. Every value comes from the field initializers above,
        /// which have already run when the body starts.
        /// </summary>
        public TextFields()
        {
        }
    }
    /// <summary>
    /// Twenty-four doubles named Cell01 to Cell24, each with its own property and no indexer. Code
    /// that walks the cells must name each property in turn, and every cell starts at 0.0.
    /// </summary>
    public class MatrixValues : Attribute2, IRecord
    {
        /// <summary>
        /// Cell numbers have two digits and start at 01, so the names sort in numeric order, with
        /// Cell09 before Cell10.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell01 = 0.0;

        public virtual double Cell01
        {
            get
            {
                return cell01;
            }
            set
            {
                cell01 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell02 = 0.0;

        public virtual double Cell02
        {
            get
            {
                return cell02;
            }
            set
            {
                cell02 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell03 = 0.0;

        public virtual double Cell03
        {
            get
            {
                return cell03;
            }
            set
            {
                cell03 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell04 = 0.0;

        public virtual double Cell04
        {
            get
            {
                return cell04;
            }
            set
            {
                cell04 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell05 = 0.0;

        public virtual double Cell05
        {
            get
            {
                return cell05;
            }
            set
            {
                cell05 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell06 = 0.0;

        public virtual double Cell06
        {
            get
            {
                return cell06;
            }
            set
            {
                cell06 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell07 = 0.0;

        public virtual double Cell07
        {
            get
            {
                return cell07;
            }
            set
            {
                cell07 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell08 = 0.0;

        public virtual double Cell08
        {
            get
            {
                return cell08;
            }
            set
            {
                cell08 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell09 = 0.0;

        public virtual double Cell09
        {
            get
            {
                return cell09;
            }
            set
            {
                cell09 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell10 = 0.0;

        public virtual double Cell10
        {
            get
            {
                return cell10;
            }
            set
            {
                cell10 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell11 = 0.0;

        public virtual double Cell11
        {
            get
            {
                return cell11;
            }
            set
            {
                cell11 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell12 = 0.0;

        public virtual double Cell12
        {
            get
            {
                return cell12;
            }
            set
            {
                cell12 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell13 = 0.0;

        public virtual double Cell13
        {
            get
            {
                return cell13;
            }
            set
            {
                cell13 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell14 = 0.0;

        public virtual double Cell14
        {
            get
            {
                return cell14;
            }
            set
            {
                cell14 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell15 = 0.0;

        public virtual double Cell15
        {
            get
            {
                return cell15;
            }
            set
            {
                cell15 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell16 = 0.0;

        public virtual double Cell16
        {
            get
            {
                return cell16;
            }
            set
            {
                cell16 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell17 = 0.0;

        public virtual double Cell17
        {
            get
            {
                return cell17;
            }
            set
            {
                cell17 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell18 = 0.0;

        public virtual double Cell18
        {
            get
            {
                return cell18;
            }
            set
            {
                cell18 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell19 = 0.0;

        public virtual double Cell19
        {
            get
            {
                return cell19;
            }
            set
            {
                cell19 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell20 = 0.0;

        public virtual double Cell20
        {
            get
            {
                return cell20;
            }
            set
            {
                cell20 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell21 = 0.0;

        public virtual double Cell21
        {
            get
            {
                return cell21;
            }
            set
            {
                cell21 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell22 = 0.0;

        public virtual double Cell22
        {
            get
            {
                return cell22;
            }
            set
            {
                cell22 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell23 = 0.0;

        public virtual double Cell23
        {
            get
            {
                return cell23;
            }
            set
            {
                cell23 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double cell24 = 0.0;

        public virtual double Cell24
        {
            get
            {
                return cell24;
            }
            set
            {
                cell24 = value;
            }
        }

        /// <summary>
        /// A new instance is a set of 24 zeros until individual cells are assigned.
        /// </summary>
        public MatrixValues()
        {
        }
    }
    /// <summary>
    /// Three booleans, all false by default, plus a Caption string. The flags are independent: a
    /// true IsLocked does not stop IsEnabled, IsVisible or Caption from being set, because no
    /// setter reads another field.
    /// </summary>
    public class FlagSet : Attribute2, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isEnabled = false;

        public virtual bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                isEnabled = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isVisible = false;

        public virtual bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                isVisible = value;
            }
        }

        /// <summary>
        /// Caption sits between the flags in declaration order. Unlike them, it starts from
        /// Resources.StringTable.Text010() rather than a literal.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string caption = Resources.StringTable.Text010();

        public virtual string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                caption = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isLocked = false;

        public virtual bool IsLocked
        {
            get
            {
                return isLocked;
            }
            set
            {
                isLocked = value;
            }
        }

        public FlagSet()
        {
        }
    }
    /// <summary>
    /// Alpha, Beta and Gamma default to 0.3, 0.2 and 0.1, which add up to 0.6. The setters keep no
    /// relation between them, so changing one changes that total and leaves the other two as they
    /// were.
    /// </summary>
    public class WeightTriple : Attribute2, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double alpha = 0.3;

        public virtual double Alpha
        {
            get
            {
                return alpha;
            }
            set
            {
                alpha = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double beta = 0.2;

        public virtual double Beta
        {
            get
            {
                return beta;
            }
            set
            {
                beta = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double gamma = 0.1;

        public virtual double Gamma
        {
            get
            {
                return gamma;
            }
            set
            {
                gamma = value;
            }
        }

        public WeightTriple()
        {
        }
    }
    /// <summary>
    /// Holds value bounds, scale bounds, a threshold and two Strand values. Both modes start as
    /// Strand.Default but are stored separately, so setting CurrentMode leaves InitialMode as it
    /// was, and a caller can compare the two or copy InitialMode back.
    /// </summary>
    public class StateRecord : Attribute2, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double minValue = 0.0;

        public virtual double MinValue
        {
            get
            {
                return minValue;
            }
            set
            {
                minValue = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double maxValue = 0.0;

        public virtual double MaxValue
        {
            get
            {
                return maxValue;
            }
            set
            {
                maxValue = value;
            }
        }

        /// <summary>
        /// MinScale and MaxScale form a second pair, separate from MinValue and MaxValue. Neither
        /// pair is checked for order, and one pair does not limit the other.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double minScale = 0.0;

        public virtual double MinScale
        {
            get
            {
                return minScale;
            }
            set
            {
                minScale = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double maxScale = 0.0;

        public virtual double MaxScale
        {
            get
            {
                return maxScale;
            }
            set
            {
                maxScale = value;
            }
        }

        /// <summary>
        /// Each instance takes its starting mode from Strand.Default when it is constructed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Strand initialMode = Strand.Default;

        public virtual Strand InitialMode
        {
            get
            {
                return initialMode;
            }
            set
            {
                initialMode = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Strand currentMode = Strand.Default;

        /// <summary>
        /// The setter stores the new mode without comparing it with InitialMode or checking any
        /// transition, so any Strand value can follow any other.
        /// </summary>
        public virtual Strand CurrentMode
        {
            get
            {
                return currentMode;
            }
            set
            {
                currentMode = value;
            }
        }

        /// <summary>
        /// Threshold starts at 0.0 and is not tied to MinValue or MaxValue. A threshold outside
        /// that range is stored as given.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double threshold = 0.0;

        public virtual double Threshold
        {
            get
            {
                return threshold;
            }
            set
            {
                threshold = value;
            }
        }

        /// <summary>
        /// As in the other mutable classes, construction does no work beyond the field
        /// initializers, so all seven properties begin at their defaults.
        /// </summary>
        public StateRecord()
        {
        }
    }
}
