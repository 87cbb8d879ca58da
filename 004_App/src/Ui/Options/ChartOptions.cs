/*
 * Holds chart display settings on a ControlBase: X and Y ranges, grid and legend switches, and a
 * caption. The grid and legend are both off by default.
 */
using Filters;
using ModelBases;
using App.Resources;

namespace Ui.Options
{
    public class ChartOptions : ControlBase, IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Range _xRange = new Range(0, 1);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Range _yRange = new Range(0, 1);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _showGrid = false;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _caption = StringResources.e();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _showLegend = false;

        /// <summary>
        /// Setters replace the Range wholesale, and nothing checks that the X and Y ranges stay
        /// consistent with each other.
        /// </summary>
        public virtual Range XRange { get => _xRange; set => _xRange = value; }
        public virtual Range YRange { get => _yRange; set => _yRange = value; }
        public virtual bool ShowGrid { get => _showGrid; set => _showGrid = value; }
        public virtual bool ShowLegend { get => _showLegend; set => _showLegend = value; }
        public virtual string Caption { get => _caption; set => _caption = value; }

    }
}
