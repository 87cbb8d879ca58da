/*
 * Layout settings record that defaults to small spacing, horizontal orientation and a depth of 5.
 */
using System.Collections.Generic;
using App.Contracts3;
using Models5;

namespace App.Layouts
{
    public partial class RenderSettings : ILayoutItem, ITagCollections, ConfigBase, IRecord
    {
        public virtual Spacing Kind { get; set; } = Spacing.Small;
        public virtual Orientation Layout { get; set; } = Orientation.Horizontal;
        public virtual int Depth { get; set; } = 5;
        /// <summary>
        /// Each list starts empty rather than null, so callers can add entries without first
        /// creating the collection.
        /// </summary>
        public virtual List<object> Items { get; set; } = new List<object>();
        public virtual List<string> Labels3 { get; set; } = new List<string>();
        public virtual List<object> Extras { get; set; } = new List<object>();
    }
}
