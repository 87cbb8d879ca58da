/*
 * Declares immutable holders for curve data. Each class stores a fixed count of doubles (four,
 * five, six or eight) in readonly fields that only its constructor sets, and exposes them through
 * get-only virtual properties named Coefficient1 to CoefficientN. The exception is
 * WeightedPosition, which pairs a Curve3 reference with a weight and a price. No class computes
 * anything from its values; each passes them through in constructor-argument order. Every class
 * derives from App.Core.EntityBase and lists the same four further bases, none of whose members is
 * declared here.
 */
using Newtonsoft.Json;

namespace App.Curves
{
    /// <summary>
    /// Holds eight doubles with no relation enforced between them. For example, new CubicSpline(1,
    /// 2, 3, 4, 5, 6, 7, 8) yields Coefficient1 == 1 through Coefficient8 == 8, and nothing in this
    /// class evaluates them as polynomial or spline terms.
    /// </summary>
    public class CubicSpline : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// Virtual, so a derived type may return something other than the stored field; only the
        /// backing field itself is fixed after construction.
        /// </summary>
        public virtual double Coefficient1
        {
            // The attribute targets the get accessor, not the property, so reflection finds it on
            // the PropertyInfo's GetMethod rather than on the PropertyInfo itself. Every tagged
            // getter in this file uses the same placement.
            [Annotations4.IndexLabelTag]
            get => _coefficient1;
        }

        public virtual double Coefficient2
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient2;
        }

        public virtual double Coefficient3
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient3;
        }

        public virtual double Coefficient4
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient4;
        }

        public virtual double Coefficient5
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient5;
        }

        public virtual double Coefficient6
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient6;
        }

        public virtual double Coefficient7
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient7;
        }

        public virtual double Coefficient8
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient8;
        }

        /// <summary>
        /// Assigns argument n to field n with no checks, so NaN, infinities, negatives and zeros
        /// are stored exactly as given. All eight parameters are double, so swapping two arguments
        /// still compiles and silently mislabels the values; callers must keep the positional
        /// order.
        /// </summary>
        public CubicSpline(
            double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5, double coefficient6, double coefficient7, double coefficient8
            )
        {
            _coefficient1 = coefficient1;
            _coefficient2 = coefficient2;
            _coefficient3 = coefficient3;
            _coefficient4 = coefficient4;
            _coefficient5 = coefficient5;
            _coefficient6 = coefficient6;
            _coefficient7 = coefficient7;
            _coefficient8 = coefficient8;
        }

        /// <summary>
        /// Readonly fields can be written only during construction, which keeps an instance's
        /// stored values fixed for its lifetime. No setter exists in the class to change them
        /// later.
        /// </summary>
        private readonly double _coefficient1;
        private readonly double _coefficient2;
        private readonly double _coefficient3;
        private readonly double _coefficient4;
        private readonly double _coefficient5;
        private readonly double _coefficient6;
        private readonly double _coefficient7;
        private readonly double _coefficient8;
    }

    /// <summary>
    /// Same layout as CubicSpline, but with six values. For example, new LinearSegment(0, 1, 0, 0,
    /// 0, 0) gives Coefficient2 == 1 and the other five 0; no linear formula is applied to them
    /// here.
    /// </summary>
    public class LinearSegment : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        public virtual double Coefficient1
        {
            // Get-only, so there is no way to change a coefficient on an existing instance; a
            // changed value means constructing a new LinearSegment.
            [Annotations4.IndexLabelTag]
            get => _coefficient1;
        }

        public virtual double Coefficient2
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient2;
        }

        public virtual double Coefficient3
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient3;
        }

        public virtual double Coefficient4
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient4;
        }

        public virtual double Coefficient5
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient5;
        }

        public virtual double Coefficient6
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient6;
        }

        /// <summary>
        /// Six-argument positional constructor: argument n lands in CoefficientN unchanged, with no
        /// validation, rounding or normalization.
        /// </summary>
        public LinearSegment(double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5, double coefficient6)
        {
            _coefficient1 = coefficient1;
            _coefficient2 = coefficient2;
            _coefficient3 = coefficient3;
            _coefficient4 = coefficient4;
            _coefficient5 = coefficient5;
            _coefficient6 = coefficient6;
        }

        /// <summary>
        /// Declared after the constructor, which is harmless because they have no initializers and
        /// every one is assigned in the constructor body.
        /// </summary>
        private readonly double _coefficient1;
        private readonly double _coefficient2;
        private readonly double _coefficient3;
        private readonly double _coefficient4;
        private readonly double _coefficient5;
        private readonly double _coefficient6;
    }

    /// <summary>
    /// Six-value holder identical in layout to LinearSegment. The two types are not
    /// interchangeable, since neither derives from the other and no conversion between them is
    /// declared.
    /// </summary>
    public class QuadraticSegment : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        public virtual double Coefficient1
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient1;
        }

        public virtual double Coefficient2
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient2;
        }

        public virtual double Coefficient3
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient3;
        }

        public virtual double Coefficient4
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient4;
        }

        public virtual double Coefficient5
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient5;
        }

        public virtual double Coefficient6
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient6;
        }

        /// <summary>
        /// Stores the six arguments in order. new QuadraticSegment(2, -3, 1, 0, 0, 0) reads back as
        /// Coefficient1 == 2, Coefficient2 == -3 and Coefficient3 == 1, with the sign kept.
        /// </summary>
        public QuadraticSegment(double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5, double coefficient6)
        {
            _coefficient1 = coefficient1;
            _coefficient2 = coefficient2;
            _coefficient3 = coefficient3;
            _coefficient4 = coefficient4;
            _coefficient5 = coefficient5;
            _coefficient6 = coefficient6;
        }

        /// <summary>
        /// Readonly backing storage read directly by the tagged getters above.
        /// </summary>
        private readonly double _coefficient1;
        private readonly double _coefficient2;
        private readonly double _coefficient3;
        private readonly double _coefficient4;
        private readonly double _coefficient5;
        private readonly double _coefficient6;
    }

    /// <summary>
    /// Six-double holder, unlike the eight-double CubicSpline, so there is no one-to-one mapping
    /// between the coefficients of the two types.
    /// </summary>
    public class SplineSegment : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        public virtual double Coefficient1
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient1;
        }

        public virtual double Coefficient2
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient2;
        }

        public virtual double Coefficient3
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient3;
        }

        public virtual double Coefficient4
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient4;
        }

        public virtual double Coefficient5
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient5;
        }

        public virtual double Coefficient6
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient6;
        }

        /// <summary>
        /// Copies each argument into the matching field; the class keeps no count of how many
        /// values are meaningful, so unused slots must still be passed, for example as 0.
        /// </summary>
        public SplineSegment(double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5, double coefficient6)
        {
            _coefficient1 = coefficient1;
            _coefficient2 = coefficient2;
            _coefficient3 = coefficient3;
            _coefficient4 = coefficient4;
            _coefficient5 = coefficient5;
            _coefficient6 = coefficient6;
        }

        /// <summary>
        /// Set once in the constructor and never written again.
        /// </summary>
        private readonly double _coefficient1;
        private readonly double _coefficient2;
        private readonly double _coefficient3;
        private readonly double _coefficient4;
        private readonly double _coefficient5;
        private readonly double _coefficient6;
    }

    /// <summary>
    /// Six doubles kept in argument order. Tracing new BezierSegment(0.0, 0.25, 0.5, 0.75, 1.0,
    /// double.NaN): Coefficient6 returns NaN unchanged, and comparing it with == to any value,
    /// itself included, yields false.
    /// </summary>
    public class BezierSegment : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        public virtual double Coefficient1
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient1;
        }

        public virtual double Coefficient2
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient2;
        }

        public virtual double Coefficient3
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient3;
        }

        public virtual double Coefficient4
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient4;
        }

        public virtual double Coefficient5
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient5;
        }

        public virtual double Coefficient6
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient6;
        }

        /// <summary>
        /// No bounds are enforced, so values outside any expected parameter range, such as -1 or 2,
        /// are stored as given.
        /// </summary>
        public BezierSegment(double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5, double coefficient6)
        {
            _coefficient1 = coefficient1;
            _coefficient2 = coefficient2;
            _coefficient3 = coefficient3;
            _coefficient4 = coefficient4;
            _coefficient5 = coefficient5;
            _coefficient6 = coefficient6;
        }

        /// <summary>
        /// Readonly storage for the six values, assigned only by the constructor.
        /// </summary>
        private readonly double _coefficient1;
        private readonly double _coefficient2;
        private readonly double _coefficient3;
        private readonly double _coefficient4;
        private readonly double _coefficient5;
        private readonly double _coefficient6;
    }

    /// <summary>
    /// Eight-value holder with the same constructor and property pattern as CubicSpline and
    /// PolynomialCoefficients. The three types are distinct and are not assignable to one another.
    /// </summary>
    public class ControlPoints : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        public virtual double Coefficient1
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient1;
        }

        public virtual double Coefficient2
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient2;
        }

        public virtual double Coefficient3
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient3;
        }

        public virtual double Coefficient4
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient4;
        }

        public virtual double Coefficient5
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient5;
        }

        public virtual double Coefficient6
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient6;
        }

        public virtual double Coefficient7
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient7;
        }

        public virtual double Coefficient8
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient8;
        }

        /// <summary>
        /// Positional assignment of eight doubles: new ControlPoints(x1, y1, x2, y2, x3, y3, x4,
        /// y4) would put x1 in Coefficient1 and y4 in Coefficient8, and nothing here checks that
        /// such a pairing is what the caller meant.
        /// </summary>
        public ControlPoints(
            double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5, double coefficient6, double coefficient7, double coefficient8
            )
        {
            _coefficient1 = coefficient1;
            _coefficient2 = coefficient2;
            _coefficient3 = coefficient3;
            _coefficient4 = coefficient4;
            _coefficient5 = coefficient5;
            _coefficient6 = coefficient6;
            _coefficient7 = coefficient7;
            _coefficient8 = coefficient8;
        }

        /// <summary>
        /// Immutable after construction; each getter returns its field directly, with no
        /// computation.
        /// </summary>
        private readonly double _coefficient1;
        private readonly double _coefficient2;
        private readonly double _coefficient3;
        private readonly double _coefficient4;
        private readonly double _coefficient5;
        private readonly double _coefficient6;
        private readonly double _coefficient7;
        private readonly double _coefficient8;
    }

    /// <summary>
    /// Six-value holder; nothing here computes a slope or interpolates between the stored values.
    /// </summary>
    public class RampSegment : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        public virtual double Coefficient1
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient1;
        }

        public virtual double Coefficient2
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient2;
        }

        public virtual double Coefficient3
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient3;
        }

        public virtual double Coefficient4
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient4;
        }

        public virtual double Coefficient5
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient5;
        }

        public virtual double Coefficient6
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient6;
        }

        /// <summary>
        /// Stores the six arguments as passed; equal or decreasing values are accepted without
        /// error.
        /// </summary>
        public RampSegment(double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5, double coefficient6)
        {
            _coefficient1 = coefficient1;
            _coefficient2 = coefficient2;
            _coefficient3 = coefficient3;
            _coefficient4 = coefficient4;
            _coefficient5 = coefficient5;
            _coefficient6 = coefficient6;
        }

        /// <summary>
        /// Readonly backing fields, written only by the constructor above.
        /// </summary>
        private readonly double _coefficient1;
        private readonly double _coefficient2;
        private readonly double _coefficient3;
        private readonly double _coefficient4;
        private readonly double _coefficient5;
        private readonly double _coefficient6;
    }

    /// <summary>
    /// Eight-value holder. The class does not evaluate a polynomial; a caller wanting p(x) must
    /// combine the coefficients itself and decide which power each index stands for.
    /// </summary>
    public class PolynomialCoefficients : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        public virtual double Coefficient1
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient1;
        }

        public virtual double Coefficient2
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient2;
        }

        public virtual double Coefficient3
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient3;
        }

        public virtual double Coefficient4
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient4;
        }

        public virtual double Coefficient5
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient5;
        }

        public virtual double Coefficient6
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient6;
        }

        public virtual double Coefficient7
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient7;
        }

        public virtual double Coefficient8
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient8;
        }

        /// <summary>
        /// Argument order fixes which index each value gets; new PolynomialCoefficients(5, 0, 0, 0,
        /// 0, 0, 0, 0) leaves every coefficient but Coefficient1 at 0.
        /// </summary>
        public PolynomialCoefficients(
            double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5, double coefficient6, double coefficient7, double coefficient8
            )
        {
            _coefficient1 = coefficient1;
            _coefficient2 = coefficient2;
            _coefficient3 = coefficient3;
            _coefficient4 = coefficient4;
            _coefficient5 = coefficient5;
            _coefficient6 = coefficient6;
            _coefficient7 = coefficient7;
            _coefficient8 = coefficient8;
        }

        /// <summary>
        /// Eight readonly fields, each assigned exactly once in the constructor.
        /// </summary>
        private readonly double _coefficient1;
        private readonly double _coefficient2;
        private readonly double _coefficient3;
        private readonly double _coefficient4;
        private readonly double _coefficient5;
        private readonly double _coefficient6;
        private readonly double _coefficient7;
        private readonly double _coefficient8;
    }

    /// <summary>
    /// Six-value holder with the same immutability and lack of validation as the segment types
    /// above.
    /// </summary>
    public class EdgeValues : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        public virtual double Coefficient1
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient1;
        }

        public virtual double Coefficient2
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient2;
        }

        public virtual double Coefficient3
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient3;
        }

        public virtual double Coefficient4
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient4;
        }

        public virtual double Coefficient5
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient5;
        }

        public virtual double Coefficient6
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient6;
        }

        /// <summary>
        /// No relation between the six values is checked; duplicates, zeros and NaN are all kept.
        /// </summary>
        public EdgeValues(double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5, double coefficient6)
        {
            _coefficient1 = coefficient1;
            _coefficient2 = coefficient2;
            _coefficient3 = coefficient3;
            _coefficient4 = coefficient4;
            _coefficient5 = coefficient5;
            _coefficient6 = coefficient6;
        }

        /// <summary>
        /// Readonly storage exposed only through the tagged getters.
        /// </summary>
        private readonly double _coefficient1;
        private readonly double _coefficient2;
        private readonly double _coefficient3;
        private readonly double _coefficient4;
        private readonly double _coefficient5;
        private readonly double _coefficient6;
    }

    /// <summary>
    /// The smallest holder in the file, with four doubles. new PairValues(1.5, 2, 3, 4) reads back
    /// as Coefficient1 == 1.5 through Coefficient4 == 4.
    /// </summary>
    public class PairValues : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        public virtual double Coefficient1
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient1;
        }

        public virtual double Coefficient2
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient2;
        }

        public virtual double Coefficient3
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient3;
        }

        public virtual double Coefficient4
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient4;
        }

        /// <summary>
        /// Four positional doubles, stored without checks.
        /// </summary>
        public PairValues(double coefficient1, double coefficient2, double coefficient3, double coefficient4)
        {
            _coefficient1 = coefficient1;
            _coefficient2 = coefficient2;
            _coefficient3 = coefficient3;
            _coefficient4 = coefficient4;
        }

        /// <summary>
        /// Assigned once and read through the getters.
        /// </summary>
        private readonly double _coefficient1;
        private readonly double _coefficient2;
        private readonly double _coefficient3;
        private readonly double _coefficient4;
    }

    /// <summary>
    /// Five-double holder; it has no Coefficient6, so code written against the six-value types
    /// cannot read a sixth value from it.
    /// </summary>
    public class FiveValues : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        public virtual double Coefficient1
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient1;
        }

        public virtual double Coefficient2
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient2;
        }

        public virtual double Coefficient3
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient3;
        }

        public virtual double Coefficient4
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient4;
        }

        public virtual double Coefficient5
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient5;
        }

        /// <summary>
        /// Stores five values in order, with no validation.
        /// </summary>
        public FiveValues(double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5)
        {
            _coefficient1 = coefficient1;
            _coefficient2 = coefficient2;
            _coefficient3 = coefficient3;
            _coefficient4 = coefficient4;
            _coefficient5 = coefficient5;
        }

        /// <summary>
        /// Readonly fields; the class has no other state of its own.
        /// </summary>
        private readonly double _coefficient1;
        private readonly double _coefficient2;
        private readonly double _coefficient3;
        private readonly double _coefficient4;
        private readonly double _coefficient5;
    }

    /// <summary>
    /// Nothing here applies any shift or offset: the six values are stored and returned exactly as
    /// passed.
    /// </summary>
    public class ShiftedValues : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        public virtual double Coefficient1
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient1;
        }

        public virtual double Coefficient2
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient2;
        }

        public virtual double Coefficient3
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient3;
        }

        public virtual double Coefficient4
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient4;
        }

        public virtual double Coefficient5
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient5;
        }

        public virtual double Coefficient6
        {
            [Annotations4.IndexLabelTag]
            get => _coefficient6;
        }

        /// <summary>
        /// new ShiftedValues(1, 1, 1, 1, 1, 1) returns 1 from every getter, since no arithmetic is
        /// done on the arguments.
        /// </summary>
        public ShiftedValues(double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5, double coefficient6)
        {
            _coefficient1 = coefficient1;
            _coefficient2 = coefficient2;
            _coefficient3 = coefficient3;
            _coefficient4 = coefficient4;
            _coefficient5 = coefficient5;
            _coefficient6 = coefficient6;
        }

        /// <summary>
        /// Readonly backing fields for the six getters.
        /// </summary>
        private readonly double _coefficient1;
        private readonly double _coefficient2;
        private readonly double _coefficient3;
        private readonly double _coefficient4;
        private readonly double _coefficient5;
        private readonly double _coefficient6;
    }

    /// <summary>
    /// Pairs a Curve3 with two doubles. It is the one type in this file whose properties are not
    /// all numeric coefficients, and it computes no value or product from weight and price.
    /// </summary>
    public class WeightedPosition : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// Unlike Weight and Price, this getter carries no IndexLabelTag attribute, so any lookup
        /// of members by that attribute will not include it.
        /// </summary>
        public virtual Geometry.Model.Curve3 Instrument
        {
            get => _instrument;
        }

        public virtual double Weight
        {
            [Annotations4.IndexLabelTag]
            get => _weight;
        }

        public virtual double Price
        {
            [Annotations4.IndexLabelTag]
            get => _price;
        }

        /// <summary>
        /// The instrument is stored without a null check, and weight and price are accepted as any
        /// double, including zero, negative values or NaN.
        /// </summary>
        public WeightedPosition(Geometry.Model.Curve3 instrument, double weight, double price)
        {
            _instrument = instrument;
            _weight = weight;
            _price = price;
        }

        /// <summary>
        /// Readonly, so the position keeps the same instrument, weight and price for its lifetime.
        /// </summary>
        private readonly Geometry.Model.Curve3 _instrument;
        private readonly double _weight;
        private readonly double _price;
    }
}
