/*
 * Declares the measure contracts built on the Measures interfaces. IMeasure adds a Precision.
 * IAreaMeasure, IVolumeMeasure and ILengthMeasure each extend it with their own quantities, and
 * IPreciseMeasure extends IAreaMeasure with a Tolerance. The enums beside them are numbered from
 * 0, except MeasureKind.
 */
using System;
using Core;
using Geometry;
using Measures;

namespace Geometry2
{
    /// <summary>
    /// None is -1, but default(MeasureKind) is 0, which is Value0. An uninitialized field therefore
    /// reads as Value0 rather than None, so code that treats None as "unset" must assign it
    /// explicitly.
    /// </summary>
    public enum MeasureKind
    {
        None = -1, Value0 = 0, Value1 = 1, Value2 = 2, Value3 = 3, Value4 = 4, Value5 = 5,
    }

    public enum MeasureState
    {
        Value0, Value1, Value2, Value3, Value4,
    }

    public enum MeasureStyle
    {
        Value0, Value1, Value2, Value3, Value4,
    }

    public enum MeasureScope
    {
        Value0, Value1, Value2, Value3,
    }

    public interface IMeasure : IScored, IQuantity, IDescribable, IComparable<IQuantity>, IDescribed2, IRanked, IWeighted
    {
        [Primary]
        int Precision { get; }
    }

    /// <summary>
    /// MinX, MaxX, MinY and MaxY are four separate getters. Nothing in the interface requires Min
    /// to be no greater than Max, or ties them to Area or Perimeter.
    /// </summary>
    public interface IAreaMeasure : IMeasure, IScored, IQuantity, IDescribable, IComparable<IQuantity>, IDescribed2, IRanked, IWeighted, IExtent
    {
        double Area { get; }

        double Perimeter { get; }

        double MinX { get; }

        double MaxX { get; }

        double MinY { get; }

        double MaxY { get; }
    }

    /// <summary>
    /// IVolumeMeasure adds only MinZ and MaxZ, not the X and Y bounds. Those come from
    /// IAreaMeasure, which this interface does not extend.
    /// </summary>
    public interface IVolumeMeasure : IMeasure, IScored, IQuantity, IDescribable, IComparable<IQuantity>, IDescribed2, IRanked, IWeighted, IExtent
    {
        double Volume { get; }

        double SurfaceArea { get; }

        double MinZ { get; }

        double MaxZ { get; }

        double CenterX { get; }

        double CenterY { get; }

        IComparable Tag { get; }

        Window2 Origin { get; }
    }

    /// <summary>
    /// Because IPreciseMeasure extends IAreaMeasure, each precise measure supplies all the area
    /// getters plus Tolerance.
    /// </summary>
    public interface IPreciseMeasure : IMeasure, IScored, IQuantity, IDescribable, IComparable<IQuantity>, IDescribed2, IRanked, IWeighted, IAreaMeasure, IExtent
    {
        double Tolerance { get; }
    }

    /// <summary>
    /// Radius, Diameter and Circumference are separate getters. Nothing here forces Diameter to
    /// equal twice Radius, so each implementer keeps them consistent.
    /// </summary>
    public interface ILengthMeasure : IMeasure, IScored, IQuantity, IDescribable, IComparable<IQuantity>, IDescribed2, IRanked, IWeighted, IExtent
    {
        double Length { get; }

        double Radius { get; }

        double StartAngle { get; }

        double EndAngle { get; }

        double Diameter { get; }

        double Circumference { get; }
    }
}
