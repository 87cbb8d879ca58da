// The contract members stand in these records under other names. Each is joined to the
// record's own property of the member's type: the one of the same name (or name with a number),
// else the first unused one in declaration order whose setting attribute matches (a member with
// no attribute prefers a property with none). ILineShape.LineStyleRef = the record's one AxisSet
// (Category, from its base; the frame BuildMeshFromSamples lays the offsets in), LineTag = the
// record's tag (TagLabel = TertiaryKey, by name; nothing reads it). IRadialShape.Radius has no
// property in the records (their six values are the bounds): a plain stored value, 0 unset.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Schema;
using Annotations3;
using App.Contracts2;
using App.Contracts3;
using App.Curves;
using App.Settings2;
using Autodesk.Revit.Creation;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using ClosedXML;
using Geometry;

namespace App.Ranges
{
    public partial class CalibratedRecord
    {
        double global::App.Ranges.ILineShape.LineStartX { get => FirstOffset; }
        double global::App.Ranges.ILineShape.LineStartY { get => SecondOffset; }
        double global::App.Ranges.ILineShape.LineEndX { get => ThirdOffset; }
        double global::App.Ranges.ILineShape.LineEndY { get => FourthOffset; }
        double global::App.Ranges.ILineShape.LineMidX { get => FifthOffset; }
        double global::App.Ranges.ILineShape.LineMidY { get => SixthOffset; }
        System.IComparable global::App.Ranges.ILineShape.LineTag { get => TertiaryKey; }
        global::Geometry.AxisSet global::App.Ranges.ILineShape.LineStyleRef { get => Category; }
    }

    public partial class PairedRecord
    {
        double global::App.Ranges.IPointShape.StartX { get => Gain1; }
        double global::App.Ranges.IPointShape.StartY { get => Gain2; }
        double global::App.Ranges.IPointShape.EndX { get => Gain3; }
        double global::App.Ranges.IPointShape.EndY { get => Gain4; }
        double global::App.Ranges.IPointShape.MidX { get => Gain5; }
        double global::App.Ranges.IPointShape.MidY { get => Gain6; }
    }

    public partial class OrderedRecord2
    {
        System.IComparable global::App.Contracts2.IMeasureTagged.TagLabel { get => PrimaryKey; }
        System.IComparable global::App.Contracts2.IMeasureLabeled.Label { get => SecondaryKey; }
        double global::App.Contracts2.IMeasure.MeasureValue { get => Weight; }
        double global::App.Contracts2.IMeasureExtended.Ratio { get => Offset; }
        int global::App.Contracts2.IMeasureExtended.Count { get => Rank; }
        int global::App.Ranges.IDimensionedShape.Denominator { get => Level; }
    }

    public partial class GapRecord
    {
        public double Radius { get; set; }
        double global::App.Ranges.IBoundsShape.MinX { get => Gap1; }
        double global::App.Ranges.IBoundsShape.MinY { get => Gap2; }
        double global::App.Ranges.IBoundsShape.MaxX { get => Gap3; }
        double global::App.Ranges.IBoundsShape.MaxY { get => Gap4; }
        double global::App.Ranges.IBoundsShape.CenterX { get => Gap5; }
        double global::App.Ranges.IBoundsShape.CenterY { get => Gap6; }
    }

    public partial class Node
    {
        System.IComparable global::App.Contracts2.IMeasureTagged.TagLabel { get => PrimaryKey; }
        System.Collections.Generic.IReadOnlyList<OrderedRecord> global::App.Contracts2.IMeasureCollection<OrderedRecord>.Members { get => Children; }
        int global::App.Ranges.IDimensionedShape.Denominator { get => Rank; }
        System.IComparable global::App.Contracts2.IMeasureLabeled.Label { get => SecondaryKey; }
        double global::App.Contracts2.IMeasure.MeasureValue { get => Weight; }
    }

    public partial class ExtentNode
    {
        double global::App.Ranges.IBoundsShape.MinX { get => StartA; }
        double global::App.Ranges.IBoundsShape.MinY { get => EndA; }
        double global::App.Ranges.IBoundsShape.MaxX { get => MidA; }
        double global::App.Ranges.IBoundsShape.MaxY { get => StartB; }
        double global::App.Ranges.IBoundsShape.CenterX { get => EndB; }
        double global::App.Ranges.IBoundsShape.CenterY { get => MidB; }
    }

    public partial class CompositeNode
    {
        double global::App.Ranges.IBoundsShape.MinX { get => Value1; }
        double global::App.Ranges.IBoundsShape.MinY { get => Value2; }
        double global::App.Ranges.IBoundsShape.MaxX { get => Value3; }
        double global::App.Ranges.IBoundsShape.MaxY { get => Value4; }
        double global::App.Ranges.IBoundsShape.CenterX { get => Value5; }
        double global::App.Ranges.IBoundsShape.CenterY { get => Value6; }
    }

    public partial class PairedNode
    {
        double global::App.Ranges.IBoundsShape.MinX { get => Front1; }
        double global::App.Ranges.IBoundsShape.MinY { get => Back1; }
        double global::App.Ranges.IBoundsShape.MaxX { get => Side1; }
        double global::App.Ranges.IBoundsShape.MaxY { get => Front2; }
        double global::App.Ranges.IBoundsShape.CenterX { get => Back2; }
        double global::App.Ranges.IBoundsShape.CenterY { get => Side2; }
    }

    public partial class ScaledNode
    {
        double global::App.Ranges.IPointShape.StartX { get => Bias1; }
        double global::App.Ranges.IPointShape.StartY { get => Bias2; }
        double global::App.Ranges.IPointShape.EndX { get => Bias3; }
        double global::App.Ranges.IPointShape.EndY { get => Gain1; }
        double global::App.Ranges.IPointShape.MidX { get => Gain2; }
        double global::App.Ranges.IPointShape.MidY { get => Gain3; }
    }

    public partial class BaseNode
    {
        System.IComparable global::App.Contracts2.IMeasureTagged.TagLabel { get => PrimaryKey; }
        System.IComparable global::App.Contracts2.IMeasureLabeled.Label { get => SecondaryKey; }
        double global::App.Contracts2.IMeasure.MeasureValue { get => Weight; }
        int global::App.Ranges.IDimensionedShape.Denominator { get => Rank; }
    }

    public partial class OrderedRecord
    {
        System.IComparable global::App.Contracts2.IMeasureDual.FirstLabel { get => PrimaryKey; }
        System.IComparable global::App.Contracts2.IMeasureDual.SecondLabel { get => SecondaryKey; }
        System.IComparable global::App.Contracts2.IMeasureTagged.TagLabel { get => TertiaryKey; }
        System.IComparable global::App.Contracts2.IMeasureLabeled.Label { get => QuaternaryKey; }
        double global::App.Contracts2.IMeasure.MeasureValue { get => Score; }
        int global::App.Ranges.IDimensionedShape.Denominator { get => Rank; }
    }

    public partial class RangeRecordA
    {
        double global::App.Ranges.IBoundsShape.MinX { get => Limit1; }
        double global::App.Ranges.IBoundsShape.MinY { get => Limit2; }
        double global::App.Ranges.IBoundsShape.MaxX { get => Limit3; }
        double global::App.Ranges.IBoundsShape.MaxY { get => Limit4; }
        double global::App.Ranges.IBoundsShape.CenterX { get => Limit5; }
        double global::App.Ranges.IBoundsShape.CenterY { get => Limit6; }
    }

    public partial class RangeRecordB
    {
        public double Radius { get; set; }
        double global::App.Ranges.IBoundsShape.MinX { get => Bound1; }
        double global::App.Ranges.IBoundsShape.MinY { get => Bound2; }
        double global::App.Ranges.IBoundsShape.MaxX { get => Bound3; }
        double global::App.Ranges.IBoundsShape.MaxY { get => Bound4; }
        double global::App.Ranges.IBoundsShape.CenterX { get => Bound5; }
        double global::App.Ranges.IBoundsShape.CenterY { get => Bound6; }
    }

    public partial class SortableRecord
    {
        System.IComparable global::App.Contracts2.IMeasureTagged.TagLabel { get => Key; }
        System.IComparable global::App.Contracts2.IMeasureLabeled.Label { get => SecondaryKey; }
        double global::App.Contracts2.IMeasure.MeasureValue { get => Score; }
        int global::App.Ranges.IDimensionedShape.Denominator { get => Rank; }
    }

    public partial class TimedRecord
    {
        double global::App.Ranges.ILineShape.LineStartX { get => FirstMeasure; }
        double global::App.Ranges.ILineShape.LineStartY { get => SecondMeasure; }
        double global::App.Ranges.ILineShape.LineEndX { get => ThirdMeasure; }
        double global::App.Ranges.ILineShape.LineEndY { get => FourthMeasure; }
        double global::App.Ranges.ILineShape.LineMidX { get => FifthMeasure; }
        double global::App.Ranges.ILineShape.LineMidY { get => SixthMeasure; }
        System.IComparable global::App.Ranges.ILineShape.LineTag { get => TertiaryKey; }
        global::Geometry.AxisSet global::App.Ranges.ILineShape.LineStyleRef { get => Category; }
    }
}
