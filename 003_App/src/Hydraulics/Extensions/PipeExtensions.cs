/*
 * Extension methods and formula helpers turn pipe-network entities into geometry and numbers, and
 * the entity classes they read are defined alongside them. Most methods check their inputs first
 * and log a StringTable message through Logger. On bad input they return a sentinel (null, -1 or
 * NaN) instead of throwing. Section lengths come from GetLengthValue, which builds a segment from
 * a connection's endpoints through GetNodePair and measures it. GetCoefficients and ComputeVolume
 * scale each section's dimensions by that length, and ToPropertySet pairs the section's holdings
 * with its dimensions as weights for WeightedConversions.Combine.
 */
using System;
using System.Dynamic;
using System.Collections.Generic;
using System.Linq;
using Geometry.Model;

using GeoSegment = Geometry.Model.Segment;


namespace Hydraulics.Extensions
{
    using Diagnostics2;
    using Geometry;
    using Aggregation;
    using App.Layouts;
    using App.Core;
    using App.Contracts;

    using StringTable = Contouring.Text.StringTable;


    public static partial class PipeExtensions
    {
        /// <summary>
        /// A null connection is logged and returns null. Otherwise a segment is built from
        /// StartPoint and EndPoint without testing them for null, unlike GetNodePair.
        /// </summary>
        public static GeoSegment ToSegment(this IConnection b)
        {
            if (b == null)
            {
                Logger.LogError((StringTable.ConnectionMissing()));
                return null;
            }
            else return new Segment { Start = b.StartPoint, End = b.EndPoint };
        }


        /// <summary>
        /// The cast to dynamic defers the overload choice to run time. If b's run-time type is a
        /// FivePointSeries, the public ComputeFlowRate runs; for any other type the private object
        /// overload is bound and the result is 0. A null b is logged and returns -1 before any
        /// dispatch.
        /// </summary>
        public static double ToNumber(this Config2 b)
        {
            if (b == null)
            {
                Logger.LogError((StringTable.ConfigMissing()));
                return -1;
            }
            else return ComputeFlowRate((dynamic)b);
        }
        /// <summary>
        /// Both values are scaled by 1000, combined as 1.30·(a·b)^0.625 / (a+b)^0.25 and divided by
        /// 1000 again. The expression is of degree one, so the scaling cancels apart from rounding.
        /// Example: Value1 = Value2 = 0.2 gives a = b2 = 200, then 752.1 / 4.472 × 1.30 ≈ 218.6,
        /// then 0.2186. A null series is logged and returns -1.
        /// </summary>
        public static double ComputeFlowRate(this FivePointSeries b)
        {
            if (b == null)
            {
                Logger.LogError((StringTable.SeriesMissing()));
                return -1;
            }
            else
            {
                var a = 1000 * b.Value1;
                var b2 = 1000 * b.Value2;
                return 1.30 * Math.Pow(a * b2, 0.625) / Math.Pow(a + b2, 0.25) / 1000;
            }
        }


        /// <summary>
        /// Reached only through the dynamic call in ToNumber when the argument is not a
        /// FivePointSeries. Being private, it is not usable as an extension outside this class.
        /// </summary>
        private static double ComputeFlowRate(this object b) => 0;
    }
}


namespace Hydraulics.Formulas
{
    using Diagnostics2;

    using StringTable = Contouring.Text.StringTable;


#pragma warning disable CS0618
    public static class Formulas2
    {
        /// <summary>
        /// Each NaN operand is logged and yields -1. Infinities pass the checks and multiply
        /// normally.
        /// </summary>
        public static double Multiply(double a, double b)
        {
            if (double.IsNaN(a))
            {
                Logger.LogError((StringTable.MultiplyFirstMissing()));
                return -1;
            }
            if (double.IsNaN(b))
            {
                Logger.LogError((StringTable.MultiplySecondMissing()));
                return -1;
            }
            return a * b;
        }
        /// <summary>
        /// double.MinValue marks d as not supplied. Omitting d, or passing exactly that value, logs
        /// an info message and substitutes 2454. The checks run in the order a, b, c, so the first
        /// NaN decides the logged message. Example with the default: a = 2, b = 80, c = 60 gives
        /// 2454 × 2 × 20 = 98160.
        /// </summary>
        public static double ComputeHeatDuty(double a, double b, double c, double d = double.MinValue)
        {
            if (double.IsNaN(a))
            {
                Logger.LogError((StringTable.DutyFlowMissing()));
                return -1;
            }
            if (double.IsNaN(b))
            {
                Logger.LogError((StringTable.DutyInletMissing()));
                return -1;
            }
            if (double.IsNaN(c))
            {
                Logger.LogError((StringTable.DutyOutletMissing()));
                return -1;
            }
            if (d == double.MinValue)
            {
                Logger.LogInfo((StringTable.DutyFactorDefaulted()));
                d = 2454;
            }
            return d * a * (b - c);
        }
        /// <summary>
        /// Computes the same product d·a·(b − c) as ComputeHeatDuty, but d has no default and every
        /// argument, a through d, is NaN-checked in order. Example: a = 0.5, b = 70, c = 50, d = 10
        /// gives 10 × 0.5 × 20 = 100. When b &lt; c the result is negative.
        /// </summary>
        public static double ComputeHeatFlow(double a, double b, double c, double d)
        {
            if (double.IsNaN(a))
            {
                Logger.LogError((StringTable.HeatFlowRateMissing()));
                return -1;
            }
            if (double.IsNaN(b))
            {
                Logger.LogError((StringTable.HeatFlowInletMissing()));
                return -1;
            }
            if (double.IsNaN(c))
            {
                Logger.LogError((StringTable.HeatFlowOutletMissing()));
                return -1;
            }
            if (double.IsNaN(d))
            {
                Logger.LogError((StringTable.HeatFlowFactorMissing()));
                return -1;
            }
            return d * a * (b - c);
        }
        /// <summary>
        /// a scales the difference b − c; for example a = 3, b = 5, c = 9 gives −12. Negative
        /// results are returned as they are, and the −1 sentinel comes only from a NaN input.
        /// </summary>
        public static double ComputeDifference(double a, double b, double c)
        {
            if (double.IsNaN(a))
            {
                Logger.LogError((StringTable.DifferenceFactorMissing()));
                return -1;
            }
            if (double.IsNaN(b))
            {
                Logger.LogError((StringTable.DifferenceFirstMissing()));
                return -1;
            }
            if (double.IsNaN(c))
            {
                Logger.LogError((StringTable.DifferenceSecondMissing()));
                return -1;
            }
            return a * (b - c);
        }
    }
}



#region SectionPointData
namespace App.Layouts
{
    using App.Core;
    using App.Shapes;
    using Contouring.Sampling;
    using Geometry.Model;


    /// <summary>
    /// The Pipe frame supplies the Top, Near and Left dimensions read by GetCoefficients,
    /// ComputeVolume and ToPropertySet.
    /// </summary>
    public class ConnectorSection : EntityBase, IConnection, IResettable, IValued, Coordinate, IGeometryItem, DataSource
    {
        public virtual Point2 StartNode { get; set; }
        public virtual Point2 EndNode { get; set; }
        public virtual double Length { get; set; }


#pragma warning disable CS1591
        public virtual App.Segments.Frame Pipe { get; set; }
        [Annotations4.LabelRecord]
        public virtual double Roughness { get; set; }
    }
    /// <summary>
    /// The Panel2 Pipe supplies Thickness, Offset and Inset. GetCoefficients and ComputeVolume use
    /// all three, while ToPropertySet weights only by Thickness and Offset.
    /// </summary>
    public class ValveSection : EntityBase, IConnection, IResettable, IValued, Coordinate, IGeometryItem, DataSource
    {
        public virtual Point2 StartNode { get; set; }
        public virtual Point2 EndNode { get; set; }
        public virtual double Length { get; set; }


#pragma warning disable CS1591
        public virtual App.Segments.Panel2 Pipe { get; set; }
    }
    /// <summary>
    /// The backing list starts empty, so Sections is non-null until a caller assigns null through
    /// the setter.
    /// </summary>
    public class SectionCollection : EntityBase, DataSource, IValued
    {
        public virtual System.Collections.Generic.List<Layout2> Sections
        {
            get => sections;
            set => sections = value;
        }
        private System.Collections.Generic.List<Layout2> sections = new System.Collections.Generic.List<Layout2> { };
    }
    public class NodeRef : EntityBase, Curve2, IGeometryItem, IValued, IIndexed, IResettable, App.Conversion.IConvertible
    {
        public virtual Point2 Node { get; set; }


#pragma warning disable CS1591
        /// <summary>
        /// Each conversion creates a new NodeRef, so converting the same point twice gives two
        /// distinct objects.
        /// </summary>
        public static explicit operator NodeRef(Point2 a) => new NodeRef { Node = a };
    }
    /// <summary>
    /// The Geometry segment supplies both the holding (its Start) and the weight (its Length) for
    /// ToPropertySet, and the Length factor in ComputeVolume.
    /// </summary>
    public class PipeSection : EntityBase, Coordinate, IGeometryItem, IValued, DataSource, IConnection, IResettable
    {
        public virtual Point2 StartNode { get; set; }
        public virtual Point2 EndNode { get; set; }


#pragma warning disable CS1591
        public virtual App.Segments.Segment Geometry { get; set; }
        [Annotations4.LabelRecord]
        public virtual double Roughness { get; set; }
    }
}
#endregion



namespace App.Layouts
{
    using App.Core;
    using App.Shapes;


#pragma warning disable CS1591
    public class NetworkModel : EntityBase, Coordinate, IGeometryItem, IValued, DataSource
    {
        /// <summary>
        /// Starts as an empty list, so Pipes can be enumerated or appended to without a null check
        /// unless it is replaced with null.
        /// </summary>
        private System.Collections.Generic.List<IConnection> pipes = new System.Collections.Generic.List<IConnection> { };
        public virtual System.Collections.Generic.List<IConnection> Pipes
        {
            get => pipes;
            set => pipes = value;
        }

        public virtual IFluidParameters Parameters { get; set; }
    }
}



#region SectionMassData
namespace App.Layouts
{
    using App.Core;


#pragma warning disable CS1591
    public class FluidState : EntityBase, IFluidParameters, IResettable, IValued
    {
        public virtual Hydraulics.Fluids.FluidProperties Fluid { get; set; }


        public virtual double Density { get; set; }


        private double viscosity;

#pragma warning disable CS1591
        public virtual double Viscosity
        {
            get => viscosity;
            set => viscosity = value;
        }

        public virtual double Temperature { get; set; }
    }
}
#endregion



namespace Hydraulics.Extensions
{
    using Diagnostics2;
    using Geometry;
    using Aggregation;
    using App.Layouts;
    using App.Core;
    using App.Contracts;
    using App.Clusters;
    using App.Portfolio;

    using StringTable = Contouring.Text.StringTable;


    public static partial class PipeExtensions
    {
        /// <summary>
        /// Multiplies each frame dimension by the connection length L: First = Top·L, Second =
        /// Near·L, Third = Left·L. Example: L = 10, Top = 0.3, Near = 0.02, Left = 0.01 gives (3,
        /// 0.2, 0.1). The length is measured before Pipe is checked, and a null Pipe is logged and
        /// returns null.
        /// </summary>
        public static Triple<double, double, double> GetCoefficients(this ConnectorSection b)
        {
            var height = b.GetLengthValue();
            if (b.Pipe == null)
            {
                Logger.LogError((StringTable.ProfileMissing()));
                return null;
            }
            var bw = b.Pipe.Top * height;
            var tf = b.Pipe.Near * height;
            var tw = b.Pipe.Left * height;

            #region User suggestions
            // A negative Left logs both this warning and the non-positive message below. None of
            // these checks stop the computation, so invalid dimensions still produce a triple.
            if (b.Pipe.Left < 0) Logger.LogWarning((StringTable.NegativeDimensionWarning()));
            #endregion
            if (b.Pipe.Top <= 0) Logger.LogInfo((StringTable.FirstDimensionInvalid()));
            // The "second" message concerns Left and the "third" concerns Near, the reverse of the
            // Second and Third slots in the returned triple.
            if (b.Pipe.Left <= 0) Logger.LogInfo((StringTable.SecondDimensionInvalid()));
            if (b.Pipe.Near <= 0) Logger.LogInfo((StringTable.ThirdDimensionInvalid()));

            return new Triple<double, double, double> { First = bw, Second = tf, Third = tw };
        }

        /// <summary>
        /// Uses the same scheme over the Panel2 dimensions: First = Thickness·L, Second = Offset·L,
        /// Third = Inset·L. Here too the second and third messages concern Inset and Offset, the
        /// reverse of the triple's slots.
        /// </summary>
        public static Triple<double, double, double> GetCoefficients(this ValveSection b)
        {
            double height = b.GetLengthValue();
            if (b.Pipe == null)
            {
                Logger.LogError((StringTable.ProfileMissing()));
                return null;
            }
            double bw = b.Pipe.Thickness * height;
            double tf = b.Pipe.Offset * height;
            double tw = b.Pipe.Inset * height;

            #region User suggestions
            if (b.Pipe.Inset < 0) Logger.LogWarning((StringTable.NegativeDimensionWarning()));
            #endregion
            if (b.Pipe.Thickness <= 0) Logger.LogInfo((StringTable.FirstDimensionInvalid()));
            if (b.Pipe.Inset <= 0) Logger.LogInfo((StringTable.SecondDimensionInvalid()));
            if (b.Pipe.Offset <= 0) Logger.LogInfo((StringTable.ThirdDimensionInvalid()));

            return new Triple<double, double, double> { First = bw, Second = tf, Third = tw };
        }

        /// <summary>
        /// Works the same as the ValveSection overload, but reads the dimensions from Orientation
        /// instead of Pipe.
        /// </summary>
        public static Triple<double, double, double> GetCoefficients(this Layout2 b)
        {
            double height = b.GetLengthValue();
            if (b.Orientation == null)
            {
                Logger.LogError((StringTable.ProfileMissing()));
                return null;
            }
            double bw = b.Orientation.Thickness * height;
            double tf = b.Orientation.Offset * height;
            double tw = b.Orientation.Inset * height;

            #region User suggestions
            if (b.Orientation.Inset < 0) Logger.LogWarning((StringTable.NegativeDimensionWarning()));
            #endregion
            if (b.Orientation.Thickness <= 0) Logger.LogInfo((StringTable.FirstDimensionInvalid()));
            if (b.Orientation.Inset <= 0) Logger.LogInfo((StringTable.SecondDimensionInvalid()));
            if (b.Orientation.Offset <= 0) Logger.LogInfo((StringTable.ThirdDimensionInvalid()));

            return new Triple<double, double, double> { First = bw, Second = tf, Third = tw };
        }

        /// <summary>
        /// Returns √(Width / Height); for example Width 8 and Height 2 give 2. With Height 0 the
        /// division follows IEEE rules: a positive Width gives infinity and a zero Width gives NaN.
        /// A negative ratio gives NaN from Math.Sqrt. Only a null record is logged.
        /// </summary>
        public static double ComputeVelocity(this App.Records2.LabelRecord b)
        {
            if (b == null)
            {
                Logger.LogError((StringTable.RecordMissing()));
                return -1;
            }
            else return Math.Sqrt(b.Width / b.Height);
        }

        /// <summary>
        /// The null-conditional checks make a null connection or a missing endpoint return null
        /// instead of throwing. The segment is typed as Shape, so GetLengthValue converts it back
        /// to a curve.
        /// </summary>
        public static Shape GetNodePair(this IConnection b) => (b?.StartPoint is null || b?.EndPoint is null) ? null : new Segment { Start = b.StartPoint, End = b.EndPoint };

        /// <summary>
        /// Two members are joined directly by one segment. Any other count, including one, produces
        /// a spoke from Center to each member: three members give three segments and an empty
        /// cluster gives an empty list. A null cluster returns null without logging.
        /// </summary>
        public static System.Collections.Generic.List<GeoSegment> GetNodePairs(this Cluster b)
        {
            if (b == null) return null;

            var a = new System.Collections.Generic.List<Segment>();
            if (b.Members.Count == 2) a.Add(CurveFactory.CreateSegment(b.Members[0], b.Members[1]));
            else foreach (var i in b.Members) a.Add(CurveFactory.CreateSegment(b.Center, i));

            return a;
        }

        /// <summary>
        /// Chains b.Curves end to end and groups the results by proximity, both with a 1e-6
        /// tolerance. It then drops the first curve of each group, sums the lengths of the rest and
        /// returns 4·c divided by that sum. Example: c = 2 with remaining lengths 3 and 5 gives 8 /
        /// 8 = 1. If no curves remain, the sum is 0 and the division yields infinity, or NaN when c
        /// is 0.
        /// </summary>
        public static double ComputeLoopCoefficient(this Config2 b, double c)
        {
            if (b == null)
            {
                Logger.LogError((StringTable.LoopConfigMissing()));
                return -1;
            }
            else
            {
                // Cast<Curve3> throws InvalidCastException if any merged chain is not a Curve3.
                var b_ = GeometryExtensions2.GroupByProximity3(GeometryExtensions2.MergeChains(b.Curves.ToList(), 0.000001).Cast<Curve3>().ToList(), 0.000001);

                var aa = new System.Collections.Generic.List<Curve3>();
                foreach (var b_k in b_) aa.AddRange(b_k.Skip(1));

                return 4 * c / aa.Sum(x => GeometryExtensions3.GetLength(x));
            }
        }
        /// <summary>
        /// The length is that of the segment between StartPoint and EndPoint, not the sections' own
        /// Length property. When GetNodePair returns null, the as conversion passes null to
        /// GetLength.
        /// </summary>
        public static double GetLengthValue(this IConnection b) => GeometryExtensions3.GetLength(GetNodePair(b) as Curve3);

        /// <summary>
        /// Pairs Base, Core and Cap with the weights Top, Left and Near. Both lists are built in
        /// the same order, so each weight sits at its holding's index. A null connector or null
        /// Pipe is logged and returns null.
        /// </summary>
        public static HoldingSet ToPropertySet(this ConnectorSection b)
        {
            if (b == null)
            {
                Logger.LogError((StringTable.ConnectorMissing()));
                return null;
            }
            if (b.Pipe == null)
            {
                Logger.LogError((StringTable.SectionDataMissing()));
                return null;
            }

            var holdings = new System.Collections.Generic.List<Holding> { b.Pipe.Base, b.Pipe.Core, b.Pipe.Cap };
            var weights = new System.Collections.Generic.List<double> { b.Pipe.Top, b.Pipe.Left, b.Pipe.Near };
            return WeightedConversions.Combine(holdings, weights);
        }
        /// <summary>
        /// Uses two holdings only: Head weighted by Thickness and Tail weighted by Offset. Inset
        /// takes no part.
        /// </summary>
        public static HoldingSet ToPropertySet(this ValveSection b)
        {
            if (b == null)
            {
                Logger.LogError((StringTable.ValveMissing()));
                return null;
            }
            if (b.Pipe == null)
            {
                Logger.LogError((StringTable.SectionDataMissing()));
                return null;
            }

            var holdings = new System.Collections.Generic.List<Holding> { b.Pipe.Head, b.Pipe.Tail };
            var weights = new System.Collections.Generic.List<double> { b.Pipe.Thickness, b.Pipe.Offset };
            return WeightedConversions.Combine(holdings, weights);
        }
        /// <summary>
        /// Uses the same pairing as the ValveSection overload, read from Orientation.
        /// </summary>
        public static HoldingSet ToPropertySet(this Layout2 b)
        {
            if (b == null)
            {
                Logger.LogError((StringTable.LayoutMissing()));
                return null;
            }
            if (b.Orientation == null)
            {
                Logger.LogError((StringTable.SectionDataMissing()));
                return null;
            }

            var holdings = new System.Collections.Generic.List<Holding> { b.Orientation.Head, b.Orientation.Tail };
            var weights = new System.Collections.Generic.List<double> { b.Orientation.Thickness, b.Orientation.Offset };
            return WeightedConversions.Combine(holdings, weights);
        }
        /// <summary>
        /// Uses a single holding, Geometry.Start, weighted by Geometry.Length.
        /// </summary>
        public static HoldingSet ToPropertySet(this PipeSection b)
        {
            if (b == null)
            {
                Logger.LogError((StringTable.PipeMissing()));
                return null;
            }
            if (b.Geometry == null)
            {
                Logger.LogError((StringTable.SectionDataMissing()));
                return null;
            }

            var holdings = new System.Collections.Generic.List<Holding> { b.Geometry.Start };
            var weights = new System.Collections.Generic.List<double> { b.Geometry.Length };
            return WeightedConversions.Combine(holdings, weights);
        }
    }
}



namespace Hydraulics.Extensions
{
    using App.Core;
    using App.Layouts;
    using Diagnostics2;

    using StringTable = Contouring.Text.StringTable;


    public static partial class PipeExtensions
    {
        /// <summary>
        /// Sums L·Top + L·Near + L·Left; for example L = 10 with Top 0.3, Near 0.02 and Left 0.01
        /// gives 3.3. A non-positive length logs an error and returns NaN. The axis and dimension
        /// checks only log, and the section Id is appended to the axis messages.
        /// </summary>
        public static double ComputeVolume(this ConnectorSection b)
        {
            var height = b.GetLengthValue();
            var A = b.Pipe; // Sub section

            var bw = b.Pipe.Top; var tf = b.Pipe.Near; var tw = b.Pipe.Left;
            if (height <= 0)
            {
                Logger.LogError((StringTable.LengthInvalid()));
                return double.NaN;
            }
            if (A.Axis.Origin == null) Logger.LogWarning((StringTable.AxisOriginMissing() + b.Id));
            if (A.Axis.Direction == null) Logger.LogWarning((StringTable.AxisDirectionMissing() + b.Id));
            if (A.Axis.Normal == null) Logger.LogWarning((StringTable.AxisNormalMissing() + b.Id));
            if (bw <= 0) Logger.LogInfo((StringTable.FirstDimensionInvalid()));
            if (tf <= 0) Logger.LogInfo((StringTable.SecondThicknessInvalid()));
            if (tw <= 0) Logger.LogInfo((StringTable.ThirdThicknessInvalid()));

            return height * bw + height * tf + height * tw;
        }

        /// <summary>
        /// Computes the same sum over Thickness, Offset and Inset. Non-positive dimensions are
        /// logged but still added, so a negative Inset lowers the total.
        /// </summary>
        public static double ComputeVolume(this ValveSection b)
        {
            var height = b.GetLengthValue();
            var A = b.Pipe; // Sub section

            #region Sizes
            var b_ = A.Thickness;
            var tw = A.Offset;
            var tf = A.Inset;
            #endregion

            #region Restrictions
            if (height <= 0)
            {
                Logger.LogError((StringTable.LengthInvalid()));
                return double.NaN;
            }
            if (A.Axis.Origin == null) Logger.LogWarning((StringTable.AxisOriginMissing() + b.Id));
            if (A.Axis.Direction == null) Logger.LogWarning((StringTable.AxisDirectionMissing() + b.Id));
            if (A.Axis.Normal == null) Logger.LogWarning((StringTable.AxisNormalMissing() + b.Id));
            if (b_ <= 0) Logger.LogInfo((StringTable.FirstDimensionInvalid()));
            if (tw <= 0) Logger.LogInfo((StringTable.SecondThicknessInvalid()));
            if (tf <= 0) Logger.LogInfo((StringTable.ThirdThicknessInvalid()));
            #endregion

            return height * b_ + height * tw + height * tf;
        }

        /// <summary>
        /// Performs the same computation read from Orientation. Example: L = 4 with Thickness 1,
        /// Offset 0.5 and Inset 0.25 gives 4 + 2 + 1 = 7.
        /// </summary>
        public static double ComputeVolume(this Layout2 b)
        {
            var height = b.GetLengthValue();
            var A = b.Orientation;

            var tw_ = A.Thickness;
            var bw_ = A.Offset;
            var bw = A.Inset;
            if (height <= 0)
            {
                Logger.LogError((StringTable.LengthInvalid()));
                return double.NaN;
            }
            if (A.Axis.Origin == null) Logger.LogWarning((StringTable.AxisOriginMissing() + b.Id));
            if (A.Axis.Direction == null) Logger.LogWarning((StringTable.AxisDirectionMissing() + b.Id));
            if (A.Axis.Normal == null) Logger.LogWarning((StringTable.AxisNormalMissing() + b.Id));
            if (tw_ <= 0) Logger.LogInfo((StringTable.FirstDimensionInvalid()));
            if (bw_ <= 0) Logger.LogInfo((StringTable.SecondThicknessInvalid()));
            if (bw <= 0) Logger.LogInfo((StringTable.ThirdThicknessInvalid()));

            return height * tw_ + height * bw_ + height * bw;
        }

        /// <summary>
        /// Returns the endpoint length times Geometry.Length; for example 5 × 2 = 10. Only the axis
        /// origin is checked here, and that check, like the dimension check, only logs.
        /// </summary>
        public static double ComputeVolume(this PipeSection b)
        {
            var height = b.GetLengthValue();
            var A = b.Geometry;

            var bw = A.Length;
            if (height <= 0)
            {
                Logger.LogError((StringTable.LengthInvalid()));
                return double.NaN;
            }
            if (A.Axis.Origin == null) Logger.LogWarning((StringTable.AxisOriginMissing() + b.Id));
            if (bw <= 0) Logger.LogInfo((StringTable.FirstDimensionInvalid()));

            return height * bw;
        }
    }
}
