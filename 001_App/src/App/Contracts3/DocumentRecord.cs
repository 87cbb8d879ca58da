/*
 * Holds one document's fields as overridable properties, each given a value at construction: text
 * fields take StringTable.Text010(), Identifier starts as Guid.Empty, and Payload starts as null.
 */
using System;
using System.Collections.Generic;
using App.Attachments;
using Resources;

namespace App.Contracts3
{
    public class DocumentRecord : EntityBase
    {
        /// <summary>
        /// Read from the UTC clock once, when the instance is built, and kept unless reassigned.
        /// </summary>
        public virtual DateTime CreatedUtc { get; set; } = DateTime.UtcNow;
        public virtual string Name8 { get; set; } = StringTable.Text010();
        public virtual string Title { get; set; } = StringTable.Text010();
        public virtual string Description7 { get; set; } = StringTable.Text010();
        public virtual Guid Identifier { get; set; } = Guid.Empty;
        public virtual string Code { get; set; } = StringTable.Text010();
        public virtual object Payload { get; set; } = null;
        public virtual string Label { get; set; } = StringTable.Text010();
        public virtual string Summary { get; set; } = StringTable.Text010();
        public virtual string Notes { get; set; } = StringTable.Text010();
        /// <summary>
        /// Each instance builds its own empty list, so records share no attachment list unless one
        /// is assigned.
        /// </summary>
        public virtual List<TimestampedRecord> Attachments { get; set; } = new List<TimestampedRecord>();
    }
}
