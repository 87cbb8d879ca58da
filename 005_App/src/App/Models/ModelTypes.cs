/*
 * Declares the structural model contracts and four small enums numbered from 0. IBeam holds a
 * Length. IColumn and IFrame each extend IBeam, and ISlab extends IFrame. A slab therefore carries
 * Length, the four Vector3 points of a frame and its own Thickness.
 */
using App.Bounds;
using Comparison;
using Core;
using Geometry;
using PropertyTags;

namespace App.Models
{
    public enum ModelShape
    {
        Value0, Value1, Value2, Value3, Value4, Value5, Value6, Value7, Value8,
    }

    public enum ModelState
    {
        Value0, Value1, Value2,
    }

    public enum ModelSource
    {
        Value0, Value1, Value2,
    }

    public enum ModelFlag
    {
        Value0, Value1,
    }

    /// <summary>
    /// The base of the model hierarchy, so every column, frame and slab carries this Length.
    /// </summary>
    public interface IBeam : IHasKey, IDescribable, IDisplayable, IProperties, IComparableRecord, IBoundsLimit
    {
        [ReadOnly]
        double Length { get; set; }
    }

    public interface IColumn : IBeam, IHasKey, IDescribable, IDisplayable, IProperties, IComparableRecord, IBoundsLimit
    {
        [Range]
        double Height { get; set; }

        [ReadOnly]
        double Width { get; set; }

        [Index]
        double Depth { get; set; }
    }

    /// <summary>
    /// Start, End, Midpoint and Anchor are all independently settable. Nothing here ties Midpoint
    /// or Anchor to Start and End.
    /// </summary>
    public interface IFrame : IBeam, IHasKey, IDescribable, IDisplayable, IProperties, IComparableRecord, IBoundsLimit
    {
        [Range]
        Vector3 Start { get; set; }

        [ReadOnly]
        Vector3 End { get; set; }

        [Index]
        Vector3 Midpoint { get; set; }

        [Format]
        Vector3 Anchor { get; set; }
    }

    /// <summary>
    /// An implementer must supply Thickness plus every IFrame and IBeam member.
    /// </summary>
    public interface ISlab : IFrame, IBeam, IHasKey, IDescribable, IDisplayable, IProperties, IComparableRecord, IBoundsLimit
    {
        [Key]
        double Thickness { get; set; }
    }
}
