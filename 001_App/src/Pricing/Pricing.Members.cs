// The contract members stand in these records under other names. Each is joined to the
// record's own property of the member's type: the one of the same name (or name with a number),
// else the first unused one in declaration order whose setting attribute matches (a member with
// no attribute prefers a property with none). Every member here has such a property.
using System;
using System.Collections.Generic;
using Annotations3;
using App.Contracts3;
using App.Settings2;
using Pricing;

namespace Pricing
{
    public partial class FillStyle
    {
        Annotations3.IAnalysisBase global::Pricing.IEdgeReference.Reference { get => Primary; set => Primary = value; }
    }

    public partial class GroupRecord
    {
        Annotations3.IAnalysisBase global::Pricing.IEdgeReference.Reference { get => Position; set => Position = value; }
    }

    public partial class ProfileRecord
    {
        Annotations3.IAnalysisBase global::Pricing.IEdgeReference.Reference { get => Origin4; set => Origin4 = value; }
    }

    public partial class LevelRecord
    {
        Annotations3.IAnalysisBase global::Pricing.IEdgeReference.Reference { get => Reference2; set => Reference2 = value; }
    }

    public partial class PointRecord
    {
        Annotations3.IAnalysisBase global::Pricing.IEdgeReference.Reference { get => Center; set => Center = value; }
    }

    public partial class ExtentRecord
    {
        Annotations3.IAnalysisBase global::Pricing.IEdgeReference.Reference { get => Bounds; set => Bounds = value; }
    }

    public partial class SegmentRecord
    {
        Annotations3.IAnalysisBase global::Pricing.IEdgeReference.Reference { get => Start; set => Start = value; }
    }

    public partial class ChannelRecord
    {
        Annotations3.IAnalysisBase global::Pricing.IEdgeReference.Reference { get => Anchor; set => Anchor = value; }
    }

    public partial class LineStyle
    {
        Annotations3.IAnalysisBase global::Pricing.IEdgeReference.Reference { get => Origin3; set => Origin3 = value; }
    }

    public partial class MarkerStyle
    {
        Annotations3.IAnalysisBase global::Pricing.IEdgeReference.Reference { get => Position; set => Position = value; }
    }

    public partial class Position2
    {
        Annotations3.IAnalysisBase global::Pricing.IEdgeReference.Reference { get => Settings; set => Settings = value; }
    }

    public partial class Quote
    {
        Annotations3.IAnalysisBase global::Pricing.IEdgeReference.Reference { get => Parameters; set => Parameters = value; }
    }

    public partial class ShapeStyle
    {
        Annotations3.IAnalysisBase global::Pricing.IEdgeReference.Reference { get => Start; set => Start = value; }
    }

    public partial class TransformSettings
    {
        Annotations3.IAnalysisBase global::Pricing.IEdgeReference.Reference { get => Anchor; set => Anchor = value; }
    }
}
