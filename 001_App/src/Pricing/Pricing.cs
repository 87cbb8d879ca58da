/*
 * Declares edge kind, side and direction enums, numbered by position from zero, and
 * IEdgeReference, which holds a settable Annotations3.IAnalysisBase as Reference.
 */
namespace Pricing
{
    public enum EdgeKind
    {
        Edge0,

        Edge1,

        Edge2,

        Edge3,

        Edge4,

        Edge5,

        Edge6
    }

    public enum EdgeSide
    {
        Side0,

        Side1,

        Side2,

        Side3,

        Side4
    }

    public enum EdgeDirection
    {
        Direction0,

        Direction1
    }

    public interface IEdgeReference : App.Contracts3.IEntity, App.Contracts3.IRecord, Presentation.IDescribed
    {
        Annotations3.IAnalysisBase Reference
        {
            get;
            set;
        }
    }
}
