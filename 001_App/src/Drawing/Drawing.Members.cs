// The contract members stand in these records under other names. Each is joined to the
// record's own property of the member's type: the one of the same name (or name with a number),
// else the first unused one in declaration order whose setting attribute matches (a member with
// no attribute prefers a property with none). Every member here has such a property.
using System.Collections.Generic;
using Annotations3;
using App.Contracts3;
using App.Portfolio;
using App.Settings2;
using Geometry;
using Model.Nodes;
using Records4;
using Storage;

namespace Drawing
{
    public partial class ElementBinding2
    {
        Curve2 global::Model.Nodes.ITargeted.Target { get => Target2; set => Target2 = value; }
    }

    public partial class ElementNode
    {
        double global::Drawing.IDimensioned.Width { get => Opacity; set => Opacity = value; }
        IAnalysisBase global::Drawing.IDimensioned.Analysis { get => Bounds; set => Bounds = value; }
        double global::Drawing.IDimensioned.Depth { get => OffsetX; set => OffsetX = value; }
        double global::Drawing.IDimensioned.Scale { get => ScaleX; set => ScaleX = value; }
        App.Portfolio.ILevelSource global::Drawing.IDimensioned.Level => Style as App.Portfolio.ILevelSource;
    }

    public partial class Placement
    {
        double global::Drawing.IDimensioned.Width { get => X; set => X = value; }
        IAnalysisBase global::Drawing.IDimensioned.Analysis { get => Region; set => Region = value; }
        double global::Drawing.IDimensioned.Depth { get => Rotation; set => Rotation = value; }
        double global::Drawing.IDimensioned.Scale { get => Scale9; set => Scale9 = value; }
        App.Portfolio.ILevelSource global::Drawing.IDimensioned.Level => Anchor;
    }
}

