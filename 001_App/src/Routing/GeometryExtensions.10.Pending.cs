// Members of GeometryExtensions.10.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;
using ShapeGroup = Diagram.Model.ShapeGroup;
using Curve2 = Geometry.Curve2;

namespace Routing
{
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// 依角度限制計算末端兩節點可延伸的長度，並將偏移量套用至所有子節點
        /// </summary>
        public static void ApplyLateralLimit(this List<Cell2> sections, FlagOptions options)
        {
            double spread = options.Render.Spread;

            Vector3 header = SharedState.Instance.Root.Root.Header;

            Vector3 footer = SharedState.Instance.Root.Root.Footer;

            foreach (ElementNode section in sections)
            {
                List<ElementNode> children = section.Children;

                // With one child there is no previous node; children[Count - 2] would be out of
                // range. An empty child list is not guarded and would fail below.
                if (children.Count == 1) continue;                           // 單一節點不處理

                ElementNode last = children[children.Count - 1];
                ElementNode previous = children[children.Count - 2];

                double length = GeometryExtensions3.Distance(last.Style.Location, previous.Style.Location);   // 向量長度
                double angle = Math.Atan(spread / length);
                Vector3D wallPoint = last.Style.Segment.First;

                double reached = GeometryExtensions3.DistanceAlong(last.Style.Location, wallPoint, header);
                double available = GeometryExtensions3.DistanceAlong(last.Style.Location, wallPoint, footer);

                // tan(atan(spread / length)) equals spread / length, so maxLength is available *
                // spread / length; e.g. spread 2, length 4, available 10 gives 5.
                double maxLength = Math.Tan(angle) * available;               // 最大長度
                // A node already at or past the allowed length is left unchanged; only a positive
                // extension is applied.
                if (reached >= maxLength) continue;
                double extension = maxLength - reached;

                double offset = GetLineDirection((Curve2)last.Style.Path) * extension;

                // The same offset moves every child of the section, so the nodes shift together
                // and keep their relative spacing.
                children.ForEach(child => child.Style.XYZsSetLine(offset, options));
            }
        }



}
}
