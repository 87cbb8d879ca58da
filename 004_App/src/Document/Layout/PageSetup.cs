/*
 * Holds page size and margins for a layout as plain stored values; a new instance starts at 800 by
 * 600 with its own fresh Padding, and nothing checks the numbers when they are set.
 */
using Layout.Spacing;
using ModelBases;

namespace Document.Layout
{
    public class PageSetup : ModelBase, IPageSetup, ComponentHost, IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _pageWidth = 800;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _pageHeight = 600;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Padding _margins = new Padding();

        public virtual double PageWidth { get => _pageWidth; set => _pageWidth = value; }
        public virtual double PageHeight { get => _pageHeight; set => _pageHeight = value; }
        /// <summary>
        /// The getter returns the stored Padding object itself, so editing its sides changes this
        /// page's margins directly.
        /// </summary>
        public virtual Padding Margins { get => _margins; set => _margins = value; }
    }
}
