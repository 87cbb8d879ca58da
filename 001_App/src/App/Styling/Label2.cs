/*
 * Gives a label a description and two axis styles for its start and end, all starting null.
 */
namespace App.Styling
{
    public class Label2 : App.Contracts3.EntityBase, Presentation.IDescribed, App.Contracts3.IRecord
    {
        #region Implementations for inherited field: Description
        /// <summary>
        /// Because this uses override, EntityBase must declare Description as virtual or abstract.
        /// This version keeps the text in its own field, which starts null.
        /// </summary>
        public override string Description { get => _description; set => _description = value; }

        #region Implementations for field: Description

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _description;

        #endregion
        #endregion

        /// <summary>
        /// Start2 is backed by the field _start, and both styles start null.
        /// </summary>
        public virtual AxisStyle Start2 { get => _start; set => _start = value; }
        public virtual AxisStyle End { get => _end; set => _end = value; }
        #region Implementations for field: Start2

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private AxisStyle _start = null;

        #endregion
        #region Implementations for field: End

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private AxisStyle _end = null;

        #endregion
    }
}
