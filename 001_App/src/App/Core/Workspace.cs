/*
 * Groups data rows with three separate lists of Metrics3 objects and a FillRole mode, all as
 * virtual properties whose fields start non-null: empty lists and FillRole.None. The three lists
 * are distinct instances that nothing here links, so one Metrics3 object may sit in more than one
 * of them. The setters accept any list, including null.
 */
using System.Collections.Generic;

namespace App.Core
{
    public class Workspace : App.Contracts3.EntityBase, IWorkspaceItem, App.Contracts3.IRecord
    {
        public virtual List<App.Models3.DataRecord> Rows { get => _rows; set => _rows = value; }
        #region Implementations for field: Rows

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<App.Models3.DataRecord> _rows = new List<App.Models3.DataRecord>();

        #endregion
        public virtual List<Metrics3> Left { get => _left; set => _left = value; }
        public virtual List<Metrics3> Middle { get => _middle; set => _middle = value; }
        public virtual List<Metrics3> Right { get => _right; set => _right = value; }
        public virtual App.Models3.FillRole Mode { get => _mode; set => _mode = value; }
        #region Implementations for field: Left

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Metrics3> _left = new List<Metrics3>();

        #endregion
        #region Implementations for field: Middle

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Metrics3> _middle = new List<Metrics3>();

        #endregion
        #region Implementations for field: Right

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Metrics3> _right = new List<Metrics3>();

        #endregion
        #region Implementations for field: Mode

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Models3.FillRole _mode = App.Models3.FillRole.None;

        #endregion
    }
}
