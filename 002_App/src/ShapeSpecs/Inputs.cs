namespace ShapeSpecs
{
    // The specifications the design checks switch on. Their values are named by position, as the
    // checks read them; where a profile builder reads a value by its meaning, the named property
    // returns the positional value the checks use for it.

    public class AreaInput : DataEntityBase, BaseTrackSpec
    {
        public virtual double Area { get; set; }
        public virtual double Thickness { get; set; }
        public virtual double Width { get; set; }
    }

    public class EdgeInput : DataEntityBase, BaseTrackSpec
    {
        public virtual double First { get; set; }
        public virtual double Second { get; set; }
        public virtual double Fourth { get; set; }
        public virtual double Thickness { get; set; }
        public virtual double Width { get; set; }
    }

    public class MarginInput : DataEntityBase, BaseTrackSpec
    {
        public virtual double First { get; set; }
        public virtual double Second { get; set; }
        public virtual double Third { get; set; }
        public virtual double Fourth { get; set; }
        public virtual double Thickness { get; set; }
        public virtual double Width { get; set; }
    }

    public class RatioInput : DataEntityBase, BaseTrackSpec
    {
        public virtual double Second { get; set; }
        public virtual double Third { get; set; }
        public virtual double Fourth { get; set; }
        public virtual double Fifth { get; set; }
        public virtual double Thickness { get; set; }
        public virtual double Width { get; set; }
    }

    public class EdgeDistanceInput : DataEntityBase, BaseTrackSpec
    {
        public virtual double First { get; set; }
        public virtual double Third { get; set; }
        public virtual double Sixth { get; set; }
        public virtual double Thickness { get; set; }
        public virtual double Width { get; set; }
    }

    public class InnerDistanceInput : DataEntityBase, BaseTrackSpec
    {
        public virtual double First { get; set; }
        public virtual double Third { get; set; }
        public virtual double Sixth { get; set; }
        public virtual double Thickness { get; set; }
        public virtual double Width { get; set; }
    }

    public class BoundaryInput : DataEntityBase, BaseTrackSpec
    {
        public virtual double First { get; set; }
        public virtual double Second { get; set; }
        public virtual double Third { get; set; }
        public virtual double Fifth { get; set; }
        public virtual double Thickness { get; set; }
        public virtual double Width { get; set; }
    }

    public class DepthInput : DataEntityBase, BaseTrackSpec
    {
        public virtual double First { get; set; }
        public virtual double Second { get; set; }
        public virtual double Third { get; set; }
        public virtual double Fourth { get; set; }
        public virtual double Fifth { get; set; }
        public virtual double Sixth { get; set; }
        public virtual double Thickness { get; set; }
        public virtual double Width { get; set; }
    }

    public class SpacingInput : DataEntityBase, BaseTrackSpec
    {
        public virtual double First { get; set; }
        public virtual double Second { get; set; }
        public virtual double Third { get; set; }
        public virtual double Sixth { get; set; }
        public virtual double Thickness { get; set; }
        public virtual double Width { get; set; }
    }

    public class TriangleInput : DataEntityBase, BaseTrackSpec
    {
        public virtual double First { get; set; }
        public virtual double Second { get; set; }
        public virtual double Third { get; set; }
        public virtual double Fourth { get; set; }
        public virtual double Fifth { get; set; }
        public virtual double Seventh { get; set; }
        public virtual double Thickness { get; set; }
        public virtual double Width { get; set; }
    }

    public class AngleInput : DataEntityBase, BaseTrackSpec
    {
        public virtual double First { get; set; }
        public virtual double Second { get; set; }
        public virtual double Third { get; set; }
        public virtual double Fourth { get; set; }
        public virtual double Fifth { get; set; }
        public virtual double Sixth { get; set; }
        public virtual double Seventh { get; set; }
        public virtual double Thickness { get; set; }
        public virtual double Width { get; set; }
    }

    /// <summary>Seven values with Sixth the thickness and Seventh the bend radius.</summary>
    public abstract class SevenValueSpec : DataEntityBase, BaseTrackSpec
    {
        public virtual double First { get; set; }
        public virtual double Second { get; set; }
        public virtual double Third { get; set; }
        public virtual double Fourth { get; set; }
        public virtual double Fifth { get; set; }
        public virtual double Sixth { get; set; }
        public virtual double Seventh { get; set; }
        public virtual double Thickness => Sixth;
        public virtual double BendRadius => Seventh;
        double BaseTrackSpec.Width => BendRadius;
    }

    /// <summary>Lead-in, bend, slant across Run, bend back, lead-out.</summary>
    public class ClearanceInput : SevenValueSpec
    {
        public virtual double StartLength => First;
        public virtual double EndLength => Third;
        public virtual double Height => Fourth;
        public virtual double Run => Fifth;
    }

    /// <summary>A hooked end whose tail leg is the hypotenuse over Projection and Drop.</summary>
    public class PythagoreanInput : SevenValueSpec
    {
        public virtual double Hypotenuse => First;
        public virtual double Width => Second;
        public virtual double Height => Third;
        public virtual double Drop => Fourth;
        public virtual double Projection => Fifth;
    }

    /// <summary>The hooked end of PythagoreanInput opening downward.</summary>
    public class RoundedEndSpecB : SevenValueSpec
    {
        public virtual double Hypotenuse => First;
        public virtual double Width => Second;
        public virtual double Height => Third;
        public virtual double Drop => Fourth;
        public virtual double Projection => Fifth;
    }

    /// <summary>A corner shifted sideways by Shift over Height.</summary>
    public class ConsistencyInput : SevenValueSpec
    {
        public virtual double Length => First;
        public virtual double EndLength => Third;
        public virtual double Height => Fourth;
        public virtual double Shift => Fifth;
    }

    /// <summary>Six values with Fifth the thickness and Sixth the bend radius.</summary>
    public abstract class SixValueSpec : DataEntityBase, BaseTrackSpec
    {
        public virtual double First { get; set; }
        public virtual double Second { get; set; }
        public virtual double Third { get; set; }
        public virtual double Fourth { get; set; }
        public virtual double Fifth { get; set; }
        public virtual double Sixth { get; set; }
        public virtual double Thickness => Fifth;
        public virtual double BendRadius => Sixth;
        double BaseTrackSpec.Width => BendRadius;
        public virtual double StartLength => First;
        public virtual double Depth => Second;
        public virtual double Width => Third;
        public virtual double EndHeight => Fourth;
    }

    /// <summary>Three bends: down by Depth, across Width, up by EndHeight.</summary>
    public class StepProfileSpec : SixValueSpec { }

    /// <summary>The step of StepProfileSpec whose last bend turns down.</summary>
    public class FourSidesInput : SixValueSpec { }
}
