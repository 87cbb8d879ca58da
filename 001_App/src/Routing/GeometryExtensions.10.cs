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
        /// 每一組以第一個項目的子節點擁有者作為整組共用成員
        /// </summary>
        public static void AssignSharedMembers(this List<List<Cell2>> groups)
        {
            if (groups == null) return;
            foreach (List<Cell2> group in groups)
            {
                if (group == null || !group.Any()) continue;

                // Every section in the group receives the same list instance built from the first
                // item's children, so a change through one section's Contents shows in all of
                // them.
                List<ISharedSettings> members = group.First().Children.Select<ElementNode, ISharedSettings>(child => child.Owner).ToList();

                foreach (Cell2 section in group) section.Contents = members;
            }
        }

        public static Cell2 CreateSection(this Cell cell, FlagOptions options, Vector3D point, double heat, double energy, Vector3 extent = null, SharedKindO kind = SharedKindO.Kind0)
        {
            List<Vector3D> trace = TraceNodes(cell, point, kind, extent);
            if (trace == null) return null;

            // A section is created disabled when the render options mark it selected.
            Cell2 section = new Cell2() { Owner = cell, Profile = kind, Energy = energy, Heat = heat, Style = ToCell(point, trace), Enabled = !options.Render.IsSelected };
            return section;
        }
    }
}
