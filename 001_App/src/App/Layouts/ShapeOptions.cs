/*
 * Shape settings record that defaults to the first role and kind, side 4, zero weight and no
 * geometry.
 */
using System.Collections.Generic;
using App.Contracts3;
using App.Ranges;
using Geometry;
using Models5;

namespace App.Layouts
{
    public partial class ShapeOptions : ILayoutItem, ITagCollections, ConfigBase, IRecord
    {
        public virtual ShapeRole Shape { get; set; } = ShapeRole.Role0;
        public virtual ShapeKind Fill { get; set; } = ShapeKind.Shape0;
        public virtual ShapeSide Stroke { get; set; } = ShapeSide.Side4;
        public virtual double Weight { get; set; } = 0.0;
        /// <summary>
        /// Geometry starts null, unlike the lists below, so readers must check it before use.
        /// </summary>
        public virtual AxisSet Geometry { get; set; } = null;
        /// <summary>
        /// The three lists start empty, and their setters replace the whole list.
        /// </summary>
        public virtual List<object> Points { get; set; } = new List<object>();
        public virtual List<string> Keys { get; set; } = new List<string>();
        public virtual List<object> Hints { get; set; } = new List<object>();
    }
}
