/*
 * Holds a count, a title and a list of integers as virtual properties over private fields. Each
 * field starts with a usable value, so a new instance can be read before anything is set.
 */
using System.Collections.Generic;

namespace App.Core
{
    public class Header : App.Contracts3.EntityBase
    {
        public virtual int Count { get => _count; set => _count = value; }
        #region Implementations for field: Count

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _count = 0;

        #endregion
        public virtual string Title { get => _title; set => _title = value; }
        #region Implementations for field: Title

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _title = Resources.StringTable.Text010();

        #endregion
        public virtual List<int> Values { get => _values; set => _values = value; }
        #region Implementations for field: Values

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<int> _values = new List<int>();

        #endregion
    }
}
