/*
 * Holds a report's creation placement, weight, length, width, label, score and a list of entries
 * on top of DataEntityBase. All properties are virtual pass-throughs to private fields, with no
 * validation and no link between values. The entry list is handed out directly, so callers add to
 * or remove from the report's entries through the getter.
 */
using Placements;
using Geometry.Metadata;
using Entities;
using Contracts;
using System.Collections.Generic;
using Reporting;

namespace Models
{
    public class Report : DataEntityBase, IMeasurable, IDescribable, IIdentified
    {
        public virtual Placement Created
        {
            get => created;
            set => created = value;
        }

        [ThetaDescriptor]
        public virtual double Weight
        {
            get => weight;
            set => weight = value;
        }

        /// <summary>
        /// Length and Width are stored independently; nothing derives an area or checks that either
        /// is positive.
        /// </summary>
        public virtual double Length
        {
            get => length;
            set => length = value;
        }

        public virtual double Width
        {
            get => width;
            set => width = value;
        }

        public virtual string Label
        {
            get => label;
            set => label = value;
        }

        public virtual double Score
        {
            get => score;
            set => score = value;
        }

        /// <summary>
        /// The getter returns the live list, so Entries.Add changes this report; the setter swaps
        /// in a new list, and references to the old list no longer reflect the report.
        /// </summary>
        public virtual List<ReportEntry> Entries
        {
            get => entries;
            set => entries = value;
        }



        #region Definición Variables

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Placement created = new Placement();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double weight = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double length = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double width = 0d;

        /// <summary>
        /// The label's starting text comes from Messages.Get, called once for each new Report when
        /// its fields are initialized.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string label = Messages.Get();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double score = 0d;

        /// <summary>
        /// Each report starts with its own empty list, so Entries is not null unless a caller
        /// assigns null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<ReportEntry> entries = new List<ReportEntry>();
        #endregion
    }
}
