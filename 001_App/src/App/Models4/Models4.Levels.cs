// The levels of an order or shipment that Analysis' filters read (GeometryExtensions.Filters.cs:
// FilterBelow/Above/WithinValue, FilterGroupBelow/Above/WithinValue, FilterByCurveRange,
// SplitByPredicate, SplitByCategories, FilterByInterval); nothing creates them. A levelled record's
// Value holds its bottom, top and middle levels (each an elevation), its outline, its curve and its
// two roles; an order also has a height. The primary and secondary shipment kinds are the ones
// SplitByPredicate tests for.
using Geometry;

namespace App.Models4
{
    public interface ILevelled
    {
        LevelBand Value { get; set; }
    }

    public class LevelBand
    {
        public virtual LevelMark Bottom { get; set; } = null;

        public virtual LevelMark Top { get; set; } = null;

        public virtual LevelMark Middle { get; set; } = null;

        public virtual Contour Outline { get; set; } = null;

        public virtual Curve2 Curve { get; set; } = null;

        public virtual UnitRole Role { get; set; } = UnitRole.Default;

        public virtual UnitRole SecondaryRole { get; set; } = UnitRole.Default;
    }

    public class LevelMark
    {
        public virtual double Elevation { get; set; }
    }

    public partial class Shipment : ILevelled
    {
        /// <summary>Defaults to null, like Sender and Receiver.</summary>
        public virtual LevelBand Value { get; set; } = null;
    }

    public partial class Order : ILevelled
    {
        /// <summary>Defaults to null, like Contact.</summary>
        public virtual LevelBand Value { get; set; } = null;

        public virtual double Height { get; set; }
    }

    public class PrimaryShipment : Shipment
    {
    }

    public class SecondaryShipment : Shipment
    {
    }

    public static class UnitCodeExtensions
    {
        /// <summary>The place of a code among the listed categories, counted from 1; 0 when it is not
        /// listed (SplitByCategories keeps the first and the second category).</summary>
        public static int Classify(this System.Collections.Generic.List<UnitCode> codes, UnitCode code) => codes.IndexOf(code) + 1;
    }
}
