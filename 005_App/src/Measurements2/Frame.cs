/*
 * Defines immutable coordinate records and a conversion that builds a portfolio of weighted
 * allocations. The classes in Measurements2 each store a fixed set of doubles: three x/y points
 * for the Triangle types, four for the Quad types, two for Segment, and five values for Pentad.
 * Holding stores an instrument reference with a quantity and a price. Each of these types sets its
 * readonly fields once in the constructor and returns them unchanged through virtual getters. In
 * App.Bounds, an explicit cast turns PortfolioData into a Portfolio by pairing each Position2 with
 * the weight at the same index and copying the remaining record data.
 */
using System.Collections.Generic;
using System.Diagnostics;
using App.Offsets;
using Core;
using Geometry;

namespace Measurements2
{
    /// <summary>
    /// Holds three points as six readonly doubles. The constructor sets them once, and nothing in
    /// this class changes them afterwards.
    /// </summary>
    public class Triangle : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        /// <summary>
        /// The backing field is hidden from debugger variable windows, so a debugger shows only the
        /// matching property instead of listing each value twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointOneX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointOneY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwoX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwoY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointThreeX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointThreeY;

        /// <summary>
        /// Read-only and virtual. The getter returns the stored field, but a subclass may override
        /// it to report a different value.
        /// </summary>
        [Exposed]
        public virtual double PointOneX => pointOneX;

        [Exposed]
        public virtual double PointOneY => pointOneY;

        [Exposed]
        public virtual double PointTwoX => pointTwoX;

        [Exposed]
        public virtual double PointTwoY => pointTwoY;

        [Exposed]
        public virtual double PointThreeX => pointThreeX;

        [Exposed]
        public virtual double PointThreeY => pointThreeY;

        /// <summary>
        /// No validation happens here. NaN, infinities and collinear or repeated points are all
        /// stored as given. Arguments go point by point, x before y, and they are all doubles, so
        /// passing them in a different order still compiles but builds a different shape.
        /// </summary>
        public Triangle(
          double pointOneX,
          double pointOneY,
          double pointTwoX,
          double pointTwoY,
          double pointThreeX,
          double pointThreeY)
        {
            // Readonly fields can only be assigned in the constructor, so this is the only place
            // these coordinates are set.
            this.pointOneX = pointOneX;
            this.pointOneY = pointOneY;
            this.pointTwoX = pointTwoX;
            this.pointTwoY = pointTwoY;
            this.pointThreeX = pointThreeX;
            this.pointThreeY = pointThreeY;
        }
    }

    /// <summary>
    /// Has the same layout and behaviour as Triangle: three points stored as readonly doubles and
    /// exposed through virtual getters. Only the member names differ.
    /// </summary>
    public class Triangle2 : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointFourX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointFourY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointFiveX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointFiveY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointSixX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointSixY;

        [Exposed]
        public virtual double PointFourX => pointFourX;

        [Exposed]
        public virtual double PointFourY => pointFourY;

        [Exposed]
        public virtual double PointFiveX => pointFiveX;

        [Exposed]
        public virtual double PointFiveY => pointFiveY;

        [Exposed]
        public virtual double PointSixX => pointSixX;

        [Exposed]
        public virtual double PointSixY => pointSixY;

        /// <summary>
        /// The parameters pair up as (FourX, FourY), (FiveX, FiveY), (SixX, SixY). Each pair is one
        /// point, x first.
        /// </summary>
        public Triangle2(
          double pointFourX,
          double pointFourY,
          double pointFiveX,
          double pointFiveY,
          double pointSixX,
          double pointSixY)
        {
            this.pointFourX = pointFourX;
            this.pointFourY = pointFourY;
            this.pointFiveX = pointFiveX;
            this.pointFiveY = pointFiveY;
            this.pointSixX = pointSixX;
            this.pointSixY = pointSixY;
        }
    }

    /// <summary>
    /// Another three-point record that keeps the same rules as Triangle: fields are set once and
    /// are never checked.
    /// </summary>
    public class Triangle3 : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointSevenX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointSevenY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointEightX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointEightY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointNineX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointNineY;

        [Exposed]
        public virtual double PointSevenX => pointSevenX;

        [Exposed]
        public virtual double PointSevenY => pointSevenY;

        [Exposed]
        public virtual double PointEightX => pointEightX;

        [Exposed]
        public virtual double PointEightY => pointEightY;

        [Exposed]
        public virtual double PointNineX => pointNineX;

        [Exposed]
        public virtual double PointNineY => pointNineY;

        /// <summary>
        /// The arguments are copied straight into the readonly fields, with no conversion and no
        /// range checks.
        /// </summary>
        public Triangle3(
          double pointSevenX,
          double pointSevenY,
          double pointEightX,
          double pointEightY,
          double pointNineX,
          double pointNineY)
        {
            this.pointSevenX = pointSevenX;
            this.pointSevenY = pointSevenY;
            this.pointEightX = pointEightX;
            this.pointEightY = pointEightY;
            this.pointNineX = pointNineX;
            this.pointNineY = pointNineY;
        }
    }

    /// <summary>
    /// Holds four points, stored as eight readonly doubles.
    /// </summary>
    public class Quad : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTenX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTenY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointElevenX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointElevenY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwelveX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwelveY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointThirteenX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointThirteenY;

        [Exposed]
        public virtual double PointTenX => pointTenX;

        [Exposed]
        public virtual double PointTenY => pointTenY;

        [Exposed]
        public virtual double PointElevenX => pointElevenX;

        [Exposed]
        public virtual double PointElevenY => pointElevenY;

        [Exposed]
        public virtual double PointTwelveX => pointTwelveX;

        [Exposed]
        public virtual double PointTwelveY => pointTwelveY;

        [Exposed]
        public virtual double PointThirteenX => pointThirteenX;

        [Exposed]
        public virtual double PointThirteenY => pointThirteenY;

        /// <summary>
        /// Takes eight doubles in point order, Ten, Eleven, Twelve, Thirteen, with x before y for
        /// each point. For example, Quad(0,0, 1,0, 1,1, 0,1) stores a unit square. Nothing checks
        /// that the points are distinct or form a simple quadrilateral.
        /// </summary>
        public Quad(
          double pointTenX,
          double pointTenY,
          double pointElevenX,
          double pointElevenY,
          double pointTwelveX,
          double pointTwelveY,
          double pointThirteenX,
          double pointThirteenY)
        {
            // The assignments follow the parameter order. Each field takes the argument with the
            // same name.
            this.pointTenX = pointTenX;
            this.pointTenY = pointTenY;
            this.pointElevenX = pointElevenX;
            this.pointElevenY = pointElevenY;
            this.pointTwelveX = pointTwelveX;
            this.pointTwelveY = pointTwelveY;
            this.pointThirteenX = pointThirteenX;
            this.pointThirteenY = pointThirteenY;
        }
    }

    /// <summary>
    /// A three-point record with the same structure as Triangle, using the Fourteen to Sixteen
    /// point names.
    /// </summary>
    public class Triangle4 : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointFourteenX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointFourteenY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointFifteenX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointFifteenY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointSixteenX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointSixteenY;

        [Exposed]
        public virtual double PointFourteenX => pointFourteenX;

        [Exposed]
        public virtual double PointFourteenY => pointFourteenY;

        [Exposed]
        public virtual double PointFifteenX => pointFifteenX;

        [Exposed]
        public virtual double PointFifteenY => pointFifteenY;

        [Exposed]
        public virtual double PointSixteenX => pointSixteenX;

        [Exposed]
        public virtual double PointSixteenY => pointSixteenY;

        public Triangle4(
          double pointFourteenX,
          double pointFourteenY,
          double pointFifteenX,
          double pointFifteenY,
          double pointSixteenX,
          double pointSixteenY)
        {
            this.pointFourteenX = pointFourteenX;
            this.pointFourteenY = pointFourteenY;
            this.pointFifteenX = pointFifteenX;
            this.pointFifteenY = pointFifteenY;
            this.pointSixteenX = pointSixteenX;
            this.pointSixteenY = pointSixteenY;
        }
    }

    /// <summary>
    /// A four-point record laid out like Quad, with the points named Seventeen to Twenty.
    /// </summary>
    public class Quad2 : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointSeventeenX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointSeventeenY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointEighteenX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointEighteenY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointNineteenX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointNineteenY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyY;

        [Exposed]
        public virtual double PointSeventeenX => pointSeventeenX;

        [Exposed]
        public virtual double PointSeventeenY => pointSeventeenY;

        [Exposed]
        public virtual double PointEighteenX => pointEighteenX;

        [Exposed]
        public virtual double PointEighteenY => pointEighteenY;

        [Exposed]
        public virtual double PointNineteenX => pointNineteenX;

        [Exposed]
        public virtual double PointNineteenY => pointNineteenY;

        [Exposed]
        public virtual double PointTwentyX => pointTwentyX;

        [Exposed]
        public virtual double PointTwentyY => pointTwentyY;

        /// <summary>
        /// The eight parameters are four (x, y) pairs. For example, (2,3) given as the first two
        /// arguments becomes point Seventeen.
        /// </summary>
        public Quad2(
          double pointSeventeenX,
          double pointSeventeenY,
          double pointEighteenX,
          double pointEighteenY,
          double pointNineteenX,
          double pointNineteenY,
          double pointTwentyX,
          double pointTwentyY)
        {
            this.pointSeventeenX = pointSeventeenX;
            this.pointSeventeenY = pointSeventeenY;
            this.pointEighteenX = pointEighteenX;
            this.pointEighteenY = pointEighteenY;
            this.pointNineteenX = pointNineteenX;
            this.pointNineteenY = pointNineteenY;
            this.pointTwentyX = pointTwentyX;
            this.pointTwentyY = pointTwentyY;
        }
    }

    /// <summary>
    /// A three-point record with points Twenty-One to Twenty-Three. Its fields are readonly, and
    /// each one is exposed through a virtual getter.
    /// </summary>
    public class Triangle5 : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyOneX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyOneY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyTwoX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyTwoY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyThreeX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyThreeY;

        [Exposed]
        public virtual double PointTwentyOneX => pointTwentyOneX;

        [Exposed]
        public virtual double PointTwentyOneY => pointTwentyOneY;

        [Exposed]
        public virtual double PointTwentyTwoX => pointTwentyTwoX;

        [Exposed]
        public virtual double PointTwentyTwoY => pointTwentyTwoY;

        [Exposed]
        public virtual double PointTwentyThreeX => pointTwentyThreeX;

        [Exposed]
        public virtual double PointTwentyThreeY => pointTwentyThreeY;

        public Triangle5(
          double pointTwentyOneX,
          double pointTwentyOneY,
          double pointTwentyTwoX,
          double pointTwentyTwoY,
          double pointTwentyThreeX,
          double pointTwentyThreeY)
        {
            this.pointTwentyOneX = pointTwentyOneX;
            this.pointTwentyOneY = pointTwentyOneY;
            this.pointTwentyTwoX = pointTwentyTwoX;
            this.pointTwentyTwoY = pointTwentyTwoY;
            this.pointTwentyThreeX = pointTwentyThreeX;
            this.pointTwentyThreeY = pointTwentyThreeY;
        }
    }

    /// <summary>
    /// Holds two points, the two ends of a segment, as four readonly doubles.
    /// </summary>
    public class Segment : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyFourX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyFourY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyFiveX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyFiveY;

        [Exposed]
        public virtual double PointTwentyFourX => pointTwentyFourX;

        [Exposed]
        public virtual double PointTwentyFourY => pointTwentyFourY;

        [Exposed]
        public virtual double PointTwentyFiveX => pointTwentyFiveX;

        [Exposed]
        public virtual double PointTwentyFiveY => pointTwentyFiveY;

        /// <summary>
        /// Both endpoints are stored exactly as passed. When they are equal, the record still
        /// builds and holds a zero-length segment.
        /// </summary>
        public Segment(
          double pointTwentyFourX,
          double pointTwentyFourY,
          double pointTwentyFiveX,
          double pointTwentyFiveY)
        {
            this.pointTwentyFourX = pointTwentyFourX;
            this.pointTwentyFourY = pointTwentyFourY;
            this.pointTwentyFiveX = pointTwentyFiveX;
            this.pointTwentyFiveY = pointTwentyFiveY;
        }
    }

    /// <summary>
    /// Stores five doubles: two complete points (Twenty-Six and Twenty-Seven) and one X value for
    /// point Twenty-Eight. This class has no Y field for that third point.
    /// </summary>
    public class Pentad : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentySixX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentySixY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentySevenX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentySevenY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyEightX;

        [Exposed]
        public virtual double PointTwentySixX => pointTwentySixX;

        [Exposed]
        public virtual double PointTwentySixY => pointTwentySixY;

        [Exposed]
        public virtual double PointTwentySevenX => pointTwentySevenX;

        [Exposed]
        public virtual double PointTwentySevenY => pointTwentySevenY;

        [Exposed]
        public virtual double PointTwentyEightX => pointTwentyEightX;

        /// <summary>
        /// Takes the five values in field order and assigns them directly.
        /// </summary>
        public Pentad(
          double pointTwentySixX,
          double pointTwentySixY,
          double pointTwentySevenX,
          double pointTwentySevenY,
          double pointTwentyEightX)
        {
            this.pointTwentySixX = pointTwentySixX;
            this.pointTwentySixY = pointTwentySixY;
            this.pointTwentySevenX = pointTwentySevenX;
            this.pointTwentySevenY = pointTwentySevenY;
            this.pointTwentyEightX = pointTwentyEightX;
        }
    }

    /// <summary>
    /// A three-point record with points Twenty-Nine to Thirty-One. Like the other Triangle types,
    /// it is immutable after construction.
    /// </summary>
    public class Triangle6 : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyNineX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointTwentyNineY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointThirtyX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointThirtyY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointThirtyOneX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double pointThirtyOneY;

        [Exposed]
        public virtual double PointTwentyNineX => pointTwentyNineX;

        [Exposed]
        public virtual double PointTwentyNineY => pointTwentyNineY;

        [Exposed]
        public virtual double PointThirtyX => pointThirtyX;

        [Exposed]
        public virtual double PointThirtyY => pointThirtyY;

        [Exposed]
        public virtual double PointThirtyOneX => pointThirtyOneX;

        [Exposed]
        public virtual double PointThirtyOneY => pointThirtyOneY;

        public Triangle6(
          double pointTwentyNineX,
          double pointTwentyNineY,
          double pointThirtyX,
          double pointThirtyY,
          double pointThirtyOneX,
          double pointThirtyOneY)
        {
            this.pointTwentyNineX = pointTwentyNineX;
            this.pointTwentyNineY = pointTwentyNineY;
            this.pointThirtyX = pointThirtyX;
            this.pointThirtyY = pointThirtyY;
            this.pointThirtyOneX = pointThirtyOneX;
            this.pointThirtyOneY = pointThirtyOneY;
        }
    }

    /// <summary>
    /// Pairs a Curve2 instrument with a quantity and a price. All three are readonly and are set
    /// only by the constructor.
    /// </summary>
    public class Holding : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        /// <summary>
        /// Holds the reference that was passed in. The field is readonly, so it always points to
        /// the same Curve2 object, but that object's own state is not protected by this class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Curve2 instrument;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double quantity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double price;

        /// <summary>
        /// Unlike Quantity and Price, this getter carries no Exposed attribute.
        /// </summary>
        public virtual Curve2 Instrument => instrument;

        [Exposed]
        public virtual double Quantity => quantity;

        [Exposed]
        public virtual double Price => price;

        /// <summary>
        /// No checks are made. A null instrument, or a zero, negative or NaN quantity or price, is
        /// stored as given.
        /// </summary>
        public Holding(
          Curve2 instrument,
          double quantity,
          double price)
        {
            this.instrument = instrument;
            this.quantity = quantity;
            this.price = price;
        }
    }
}
namespace App.Bounds
{
    /// <summary>
    /// Holds a mutable list of Allocation entries. The explicit conversion from PortfolioData is
    /// the way to build one from source data.
    /// </summary>
    public class Portfolio : RecordBase
    {
        /// <summary>
        /// Starts as an empty list, so a new Portfolio can be enumerated or added to without a null
        /// check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Allocation> allocations = new List<Allocation>();

        /// <summary>
        /// The setter swaps in the caller's list itself, not a copy, and it accepts null. Code that
        /// keeps the old list reference will not see the change.
        /// </summary>
        public virtual List<Allocation> Allocations
        {
            get => allocations;
            set => allocations = value;
        }

        /// <summary>
        /// Builds one Allocation per entry in a.DZB, then copies the remaining record data into a
        /// new Portfolio. The cast must be explicit because it reads through the whole source
        /// object.
        /// </summary>
        public static explicit operator Portfolio(PortfolioData a)
        {
            // A null source converts to a null Portfolio rather than throwing.
            if (a == null)
                return null;
            List<Allocation> list = new List<Allocation>();
            // The loop runs over a.DZB.Count and reads a.DZb at the same index. a.DZb must
            // therefore hold at least as many entries as a.DZB, and entry i of one belongs with
            // entry i of the other.
            for (int index = 0; index < a.DZB.Count; ++index)
            {
                Position2 position = a.DZB[index];
                // Reads the weight that pairs with this position. It is stored unchanged as DCy
                // and is also used to compute DCZ.
                double weight = a.DZb[index];
                // DCZ is the paired weight times the position's own Weight. For example, weight
                // 0.5 with position.Weight 4 gives DCZ 2. If position.Weight is still at its NaN
                // default, DCZ is NaN. If position is null, reading position.Weight throws a
                // NullReferenceException.
                list.Add(new Allocation()
                {
                    DCY = position,
                    DCy = weight,
                    DCZ = weight * position.Weight
                });
            }
            // The dictionary and the hash set are rebuilt from the source entries. Adding or
            // removing entries in the Portfolio later does not change a's collections, although
            // the stored objects themselves are still shared. The other two values are assigned
            // directly or passed to the Metadata2 constructor.
            return new Portfolio()
            {
                Allocations = list,
                x30e59ff83a5d8fa4 = new Dictionary<string, object>((IDictionary<string, object>)a.x30e59ff83a5d8fa4),
                xdcd1d5223f73b3a9 = a.xdcd1d5223f73b3a9,
                x1331275bc537b4c2 = new HashSet<string>((IEnumerable<string>)a.x1331275bc537b4c2),
                xb4f6df3d63caa505 = new Metadata2(a.xb4f6df3d63caa505)
            };
        }

        /// <summary>
        /// This parameterless constructor is what the conversion operator's object initializer
        /// calls before it sets the properties.
        /// </summary>
        public Portfolio()
        {
        }
    }

    /// <summary>
    /// Carries a Weight and a list of displayable contributions. The conversion operator reads
    /// Weight when it computes each allocation's DCZ.
    /// </summary>
    public class Position2 : RecordBase, IIdentified, IProperties, IDescribable
    {
        /// <summary>
        /// Defaults to NaN, not zero, so a weight that was never set can be told apart from a real
        /// 0. Any product that involves it is also NaN, and NaN compares unequal even to itself.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight = double.NaN;

        /// <summary>
        /// Starts empty so callers can add to it without first checking for null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<IDisplayable> contributions = new List<IDisplayable>();

        /// <summary>
        /// This property is marked with the Key attribute. Its setter stores any double, NaN
        /// included.
        /// </summary>
        [Key]
        public virtual double Weight
        {
            get => weight;
            set => weight = value;
        }

        /// <summary>
        /// The setter replaces the list reference with no copy and no null check.
        /// </summary>
        public virtual List<IDisplayable> Contributions
        {
            get => contributions;
            set => contributions = value;
        }
    }
}
