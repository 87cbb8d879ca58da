/*
 * Style settings record that defaults to fill sizing, with three lists that start empty rather
 * than null.
 */
using System.Collections.Generic;
using App.Contracts3;
using Models5;

namespace App.Layouts
{
    public partial class StyleOptions : ILayoutItem, ITagCollections, ConfigBase, IRecord
    {
        public virtual Sizing Mode { get; set; } = Sizing.Fill;
        public virtual List<object> Tags { get; set; } = new List<object>();
        public virtual List<string> Names { get; set; } = new List<string>();
        public virtual List<object> Notes { get; set; } = new List<object>();
    }
}
