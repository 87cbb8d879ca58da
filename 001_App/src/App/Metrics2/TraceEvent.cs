/*
 * Builds an event record in its constructor and exposes it only through read-only properties. The
 * event id, message, category and details are stored as passed. The correlation id, timestamp,
 * source and settings get defaults when the caller leaves them out, so those four properties
 * always carry a value.
 */
using System;
using System.Collections.Generic;

using App.Contracts3;

namespace App.Metrics2
{
    public class TraceEvent :
            EntityBase,
            IDescribed,
            IRecord
    {
        public virtual Guid EventId => this.eventId;

        public virtual Guid CorrelationId => this.correlationId;

        public virtual string Message => this.message;

        public virtual long Timestamp => this.timestamp;

        public virtual string Source => this.source;

        public virtual string EventCategory => this.eventCategory;

        public virtual IEnumerable<object> Details => this.details;

        public virtual TraceSettings Settings => this.settings;

        public TraceEvent(
            IEnumerable<
            object> details,
            Guid eventId,
            TraceSettings settings = default,
            string message = null,
            string category = null,
            Guid correlationId = default(Guid),
            long ticks = 0,
            string source = null)
        {
            this.eventId = eventId;

            // default(Guid) counts as "not supplied", and a fresh Guid is generated, so two events
            // built without a correlation id get different ones.
            this.correlationId = correlationId == default(Guid)
                ? Guid.NewGuid()
                : correlationId;

            this.message = message;

            // Both tests check for zero. Zero becomes the current UTC ticks at construction, and
            // any other value is kept, including a negative one: ticks = -5 stores -5.
            this.timestamp = ticks == default(long) || ticks == 0
                ? DateTime.UtcNow.Ticks
                : ticks;

            // Null, empty or whitespace-only source falls back to the domain name, a separator
            // from the string table and the user name, all read when the event is built.
            this.source = !string.IsNullOrWhiteSpace(
                    source)
                    ? source
                    : Environment.UserDomainName + Resources.StringTable.Text350() + Environment.UserName;

            this.eventCategory = category;

            // The sequence reference is kept, not copied; a lazily evaluated sequence runs again
            // each time Details is enumerated, and null stays null.
            this.details = details;

            // Null settings are replaced with a fresh TraceSettings carrying its defaults, so
            // Settings is never null.
            this.settings = settings ?? new TraceSettings();
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Guid eventId;

        /// <summary>
        /// The constructor body runs after this initializer and always assigns the field.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Guid correlationId = Guid.NewGuid();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string message;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly long timestamp;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string source;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string eventCategory;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly IEnumerable<object> details;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly TraceSettings settings;
    }
}
