/*
 * Two assembly-internal describable contracts: one holds a line segment source, and the other
 * holds a point owner.
 */
namespace App.Internals
{
    internal interface IInternalSource : Core.IDescribable
    {
        global::Geometry.LineSegment Source
        {
            get;
            set;
        }
    }
    internal interface IInternalOwner : Core.IDescribable
    {
        global::Geometry.Point2 Owner
        {
            get;
            set;
        }
    }
}
