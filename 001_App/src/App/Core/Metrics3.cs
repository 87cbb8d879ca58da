/*
 * Pairs a list of integer readings with a double threshold. The list starts empty and the
 * threshold starts at 0, and nothing here compares the two.
 */
using System.Collections.Generic;

namespace App.Core
{
    public class Metrics3 : App.Contracts3.EntityBase
    {
        public virtual List<int> Readings { get => _readings; set => _readings = value; }
        #region Implementations for field: Readings

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<int> _readings = new List<int>();

        #endregion
        public virtual double Threshold { get => _threshold; set => _threshold = value; }
        #region Implementations for field: Threshold

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _threshold = 0;

        #endregion
    }
}
