/*
 * Pairs a primary Track with a list of Plan secondaries. Unlike the other lists in these models,
 * Secondaries has no initializer and starts null, so a caller must assign a list before adding to
 * it, or a NullReferenceException follows.
 */
using System.Collections.Generic;

namespace App.Models3
{
    public class Region : App.Contracts3.EntityBase, IModelItem, App.Contracts3.IEntity, App.Contracts3.IRecord, Records4.IEditable
    {
        public virtual Track Primary { get => _primary; set => _primary = value; }
        public virtual List<Plan> Secondaries { get => _secondaries; set => _secondaries = value; }
        #region Implementations for field: Primary

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Track _primary;

        #endregion
        #region Implementations for field: Secondaries

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Plan> _secondaries;

        #endregion
    }
}
