/*
 * Keeps a focused Route, a list of candidate Routes and chart flags for one session.
 */
using System.Collections.Generic;

namespace App.Models3
{
    public class Session : App.Contracts3.EntityBase
    {
        public virtual Route Focus { get => _focus; set => _focus = value; }
        #region Implementations for field: Focus

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Route _focus = new Route();

        #endregion
        public virtual List<Route> Candidates { get => _candidates; set => _candidates = value; }
        #region Implementations for field: Candidates

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Route> _candidates = new List<Route>();

        #endregion
        public virtual App.Styling.ChartFlags Mode { get => _mode; set => _mode = value; }
        #region Implementations for field: Mode

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Styling.ChartFlags _mode = null;

        #endregion
    }
}
