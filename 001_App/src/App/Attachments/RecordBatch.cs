/*
 * Holds two lists of TimestampedRecord, Records and History, and each instance starts with its own
 * new empty lists. Callers change the lists in place or replace them through the setters.
 */
using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts3;

namespace App.Attachments
{
    /// <summary>
    /// Container for two lists of records.
    /// </summary>
    public class RecordBatch : EntityBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<TimestampedRecord> records = new List<TimestampedRecord>();

        public virtual List<TimestampedRecord> Records
        {
            get => records;

            // The setter stores the given list reference unchanged, so a null assigned here is
            // what later reads return.
            set => records = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<TimestampedRecord> history = new List<TimestampedRecord>();

        public virtual List<TimestampedRecord> History
        {
            get => history;

            set => history = value;
        }
    }
}
