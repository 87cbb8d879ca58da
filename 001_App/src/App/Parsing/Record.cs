/*
 * A plain EntityBase that implements IStateful and IRecord, with ten settable string properties
 * and a Parent link to another Record, all starting null.
 */
using App.Contracts3;

namespace App.Parsing
{
    public class Record : EntityBase, IStateful, IRecord
    {
        public virtual string Title { get; set; }
        public virtual string Subtitle { get; set; }
        public virtual string Summary { get; set; }
        public virtual string Description4 { get; set; }
        /// <summary>
        /// Parent starts null, so a Record with no parent has no upward link.
        /// </summary>
        public virtual Record Parent { get; set; }
        public virtual string Notes { get; set; }
        public virtual string Label { get; set; }
        public virtual string Tag { get; set; }
        public virtual string Caption { get; set; }
        public virtual string Footer { get; set; }

        public Record()
        {
        }
    }
}
