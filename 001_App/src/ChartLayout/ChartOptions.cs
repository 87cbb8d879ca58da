/*
 * Holds a chart's option set: a label style, a title style and a page layout, each a virtual
 * read/write property over a private field hidden from the debugger. Only the layout starts
 * non-null; both styles stay null until assigned, so readers must check them.
 */
using System.Diagnostics;

namespace ChartLayout
{
    public class ChartOptions : App.Contracts3.EntityBase, ChartElementLayer, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Styling.LabelStyle primarySeries = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Styling.TitleStyle secondarySeries = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PageLayout options = new PageLayout();

        public virtual Styling.LabelStyle PrimarySeries
        {
            get => primarySeries;
            set => primarySeries = value;
        }

        public virtual Styling.TitleStyle SecondarySeries
        {
            get => secondarySeries;
            set => secondarySeries = value;
        }

        public virtual PageLayout Options
        {
            get => options;
            set => options = value;
        }
    }
}
