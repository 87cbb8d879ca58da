/*
 * Joins two Route ends, Head and Tail, with an analysis configuration and a ratio. The Route
 * fields and Config have no initializer, so all three start null, and Ratio starts at 0.
 */
namespace App.Models3
{
    public class Plan : App.Contracts3.EntityBase, IModelItem, App.Contracts3.IEntity, App.Contracts3.IRecord, Records4.Contact, Records4.IDescribable, Records4.IEditable
    {
        /// <summary>
        /// Head and Tail are independent slots, and nothing checks that they differ or that both
        /// are set. Code that reads Head.Source or Tail.Source must handle null first.
        /// </summary>
        public virtual Route Head { get => _head; set => _head = value; }
        public virtual Route Tail { get => _tail; set => _tail = value; }
        #region Implementations for field: Head

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Route _head;

        #endregion
        #region Implementations for field: Tail

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Route _tail;

        #endregion
        public virtual App.Quoting.IAnalysisMetrics Config { get => _config; set => _config = value; }
        [App.Settings2.TitleEntry]
        public virtual double Ratio { get => _ratio; set => _ratio = value; }
        #region Implementations for field: Config

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Quoting.IAnalysisMetrics _config;

        #endregion
        #region Implementations for field: Ratio

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _ratio = 0;

        #endregion
    }
}
