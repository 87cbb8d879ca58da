using System;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Attachments
{
    /// <summary>
    /// Record with creation timestamps, a name, a code and a state.
    /// </summary>
    public class TimestampedRecord : EntityBase
    {
        /// <summary>
        /// Both timestamps are taken separately at construction, so CreatedAt and CreatedAtUtc can
        /// differ by the time between the two initializers, not only by the time zone offset.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime createdAt = DateTime.Now;

        /// <summary>
        /// Timestamp when the record was created (local time).
        /// </summary>
        public virtual DateTime CreatedAt
        {
            get => createdAt;

            set => createdAt = value;
        }

        /// <summary>
        /// Set independently of CreatedAt; assigning one timestamp never updates the other, so
        /// callers must keep them consistent.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime createdAtUtc = DateTime.UtcNow;

        /// <summary>
        /// Timestamp when the record was created (UTC time).
        /// </summary>
        public virtual DateTime CreatedAtUtc
        {
            get => createdAtUtc;

            set => createdAtUtc = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string name = StringTable.Text010();

        /// <summary>
        /// Name and Code both start as StringTable.Text010() and are never checked, so null or
        /// duplicate values are accepted.
        /// </summary>
        public virtual string Name3
        {
            get => name;

            set => name = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string code = StringTable.Text010();

        public virtual string Code
        {
            get => code;

            set => code = value;
        }

        /// <summary>
        /// New records start in AccessMode.Read until State is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private AccessMode state = AccessMode.Read;

        public virtual AccessMode State
        {
            get => state;

            set => state = value;
        }
    }
}
