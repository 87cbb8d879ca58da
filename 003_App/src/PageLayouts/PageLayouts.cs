/*
 * Holds layout data. A PageSettings carries a list of PageItem entries plus a title, tags and a
 * visibility flag that starts true. Each PageItem has a weight starting at 1, a UnitKind content
 * and a label. Both lists start empty rather than null.
 */
using System.Collections.Generic;
using App.Core;
using Contouring.Text;

namespace PageLayouts
{
    public class PageSettings : IValued
    {
        public virtual List<PageItem> Pages { get; set; } = new List<PageItem>();

        public virtual string Title { get; set; } = StringTable.GetString1();

        public virtual List<string> Tags { get; set; } = new List<string>();

        public virtual bool IsVisible { get; set; } = true;

        public PageSettings()
        {
        }
    }

    public class PageItem : EntityBase
    {
        public virtual double Weight { get; set; } = 1d;

        public virtual UnitKind Content { get; set; }

        public virtual string Label { get; set; } = StringTable.GetString1();

        public PageItem()
        {
        }
    }
}
