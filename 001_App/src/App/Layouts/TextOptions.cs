/*
 * Text settings record that defaults to left alignment and a forward Font direction; the run,
 * caption and span lists start empty, so entries can be added at once.
 */
using System.Collections.Generic;
using App.Contracts3;
using App.Profiles2;
using Models5;

namespace App.Layouts
{
    public partial class TextOptions : ILayoutItem, ITagCollections, ConfigBase, IRecord
    {
        public virtual Anchor Alignment { get; set; } = Anchor.Left;
        public virtual Direction Font { get; set; } = Direction.Forward;
        public virtual List<object> Runs { get; set; } = new List<object>();
        public virtual List<string> Captions { get; set; } = new List<string>();
        public virtual List<object> Spans { get; set; } = new List<object>();
    }
}
