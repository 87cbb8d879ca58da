/*
 * Declares shape contracts that all extend IDimensionedShape and so carry its Denominator and the
 * measure, label and tag members from App.Contracts2. Point shapes add start, end and mid
 * coordinates, bounds shapes add min, max and center, line shapes add line coordinates, an element
 * key, a tag and a style, and radial shapes extend bounds shapes with Radius. Enums for shape
 * kind, curve kind, side and role sit alongside, and every member is get-only.
 */
namespace App.Ranges
{
    public enum ShapeKind
    {
        Shape0,

        Shape1,

        Shape2,

        Shape3,

        Shape4
    }

    public enum CurveKind
    {
        Curve0,

        Curve1,

        Curve2,

        Curve3
    }

    /// <summary>
    /// ShapeSide starts at -1 for Side_Minus1 and runs 0 to 5, so default(ShapeSide) is Side0, not
    /// Side_Minus1.
    /// </summary>
    public enum ShapeSide
    {
        Side_Minus1 = -1,

        Side0 = 0,

        Side1 = 1,

        Side2 = 2,

        Side3 = 3,

        Side4 = 4,

        Side5 = 5
    }

    public enum ShapeRole
    {
        Role0,

        Role1,

        Role2,

        Role3,

        Role4
    }

    /// <summary>
    /// App.Contracts2.IMeasurable appears in this list but not on IDimensionedShape, and it is a
    /// different type from Configuration2.IMeasurable.
    /// </summary>
    public interface IPointShape : IDimensionedShape, App.Contracts2.IMeasureTagged, App.Contracts2.IOrderable, App.Contracts3.IRecord, System.IComparable<App.Contracts2.IOrderable>, App.Contracts3.IDescribed, App.Contracts2.IMeasureLabeled, App.Contracts2.IMeasure, App.Contracts2.IMeasurable
    {
        double StartX
        {
            get;
        }

        double StartY
        {
            get;
        }

        double EndX
        {
            get;
        }

        double EndY
        {
            get;
        }

        double MidX
        {
            get;
        }

        double MidY
        {
            get;
        }
    }

    public interface IBoundsShape : IDimensionedShape, App.Contracts2.IMeasureTagged, App.Contracts2.IOrderable, App.Contracts3.IRecord, System.IComparable<App.Contracts2.IOrderable>, App.Contracts3.IDescribed, App.Contracts2.IMeasureLabeled, App.Contracts2.IMeasure, App.Contracts2.IMeasurable
    {
        double MinX
        {
            get;
        }

        double MinY
        {
            get;
        }

        double MaxX
        {
            get;
        }

        double MaxY
        {
            get;
        }

        double CenterX
        {
            get;
        }

        double CenterY
        {
            get;
        }
    }

    public interface ILineShape : IDimensionedShape, App.Contracts2.IMeasureTagged, App.Contracts2.IOrderable, App.Contracts3.IRecord, System.IComparable<App.Contracts2.IOrderable>, App.Contracts3.IDescribed, App.Contracts2.IMeasureLabeled, App.Contracts2.IMeasure, App.Contracts2.IMeasurable
    {
        // The key a shape is matched to its record by (DynamicBindingHelpers.BuildMeshFromSamples).
        System.IComparable ElementId
        {
            get;
        }

        double LineStartX
        {
            get;
        }

        double LineStartY
        {
            get;
        }

        double LineEndX
        {
            get;
        }

        double LineEndY
        {
            get;
        }

        double LineMidX
        {
            get;
        }

        double LineMidY
        {
            get;
        }

        System.IComparable LineTag
        {
            get;
        }

        /// <summary>
        /// The global:: prefix makes Geometry resolve to the top-level namespace rather than any
        /// Geometry nested under App or App.Ranges.
        /// </summary>
        global::Geometry.AxisSet LineStyleRef
        {
            get;
        }
    }

    /// <summary>
    /// Through IBoundsShape a radial shape also exposes MinX to CenterY; the interface does not tie
    /// those to Radius.
    /// </summary>
    public interface IRadialShape : IDimensionedShape, App.Contracts2.IMeasureTagged, App.Contracts2.IOrderable, App.Contracts3.IRecord, System.IComparable<App.Contracts2.IOrderable>, App.Contracts3.IDescribed, App.Contracts2.IMeasureLabeled, App.Contracts2.IMeasure, IBoundsShape, App.Contracts2.IMeasurable
    {
        double Radius
        {
            get;
        }
    }

    /// <summary>
    /// Denominator is an int carrying PropertyFlag, as MeasureValue and Label do in App.Contracts2.
    /// </summary>
    public interface IDimensionedShape : App.Contracts2.IMeasureTagged, App.Contracts2.IOrderable, App.Contracts3.IRecord, System.IComparable<App.Contracts2.IOrderable>, App.Contracts3.IDescribed, App.Contracts2.IMeasureLabeled, App.Contracts2.IMeasure
    {
        [App.Contracts2.PropertyFlag]
        int Denominator
        {
            get;
        }
    }
}
