/*
 * Holds an immutable marker with a Guid id, two optional strings and a time in ticks. All are
 * fixed by the constructor, and only the time is given a default.
 */
using System;

using App.Contracts3;

namespace App.Metrics2
{
    public class TraceMarker :
            EntityBase,
            IDescribed,
            IRecord
    {
        public Guid MarkerId => this.markerId;

        public string Heading => this.heading;

        public string Detail => this.detail;

        public long Time => this.time;

        public TraceMarker(
                Guid relatedLogId,
                string cfrPid = null,
                string logid = null,
                long ticks = default(long))
        {
            // The id is stored as given; unlike TraceSpan, default(Guid) is not replaced.
            this.markerId = relatedLogId;
            this.heading = cfrPid;
            this.detail = logid;
            // Only positive ticks are kept. Zero or negative input falls back to the current UTC
            // ticks, so ticks = -5 stores now, whereas TraceEvent would keep -5.
            this.time = ticks > 0 ? ticks : DateTime.UtcNow.Ticks;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Guid markerId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string heading;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string detail;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly long time;
    }
}
