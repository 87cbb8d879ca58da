/*
 * Assembles a report from a root ChangeKind, a ReportHeader, and ordered ChangeItem lists of rows
 * and columns. Those lists can hold RowSpec, ColumnSpec, BorderSpec or RangeSpec objects.
 */
using System.Collections.Generic;

namespace App.Models2
{
    public class ReportDefinition : App.Core.EntityBase, hO, App.Core.IValued
    {
        private ChangeKind _root;
        private ReportHeader _header;
        /// <summary>
        /// Both lists start empty, and the getters return these same lists, so callers can add rows
        /// and columns in place. Root and Header keep their default values until they are set.
        /// </summary>
        private List<ChangeItem> _rows = new List<ChangeItem>();
        private List<ChangeItem> _columns = new List<ChangeItem>();

        public ChangeKind Root
        {
            get => _root;
            set => _root = value;
        }

        public ReportHeader Header
        {
            get => _header;
            set => _header = value;
        }

        public List<ChangeItem> Rows
        {
            get => _rows;
            set => _rows = value;
        }

        public List<ChangeItem> Columns
        {
            get => _columns;
            set => _columns = value;
        }
    }
}
