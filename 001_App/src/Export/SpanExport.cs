/*
 * Turns a span into a flat record whose trace and session ids are strings and whose context is
 * reduced to a dictionary. One constructor stores every value as given. The other reads a
 * TraceSpan: it converts its Guid ids to strings and places the context's event, attribute and
 * link sequences under keys taken from the string table. That path leaves Note null, and the
 * snapshot's tags, nodes and options are not carried over. All fields are read-only after
 * construction.
 */
using System;
using System.Collections.Generic;

using App.Contracts3;

namespace Export
{
    public class SpanExport :
            IRecord,
            IDescribed
    {
        public Guid SpanId => this.spanId;

        public Dictionary<string, object> Attributes => this.attributes;

        public string ExportedTraceId => this.traceId;

        public string ExportedSessionId => this.sessionId;

        public long ExportedStartTicks => this.startTicks;

        public string ExportedOrigin => this.origin;

        public string Note => this.note;

        public string ExportedLabel => this.label;

        public SpanExport(
            Guid logid,
            Dictionary<string, object> attributes,
            string cfr_pid,
            string related_logid,
            long recordedAtTicks,
            string createdByUni,
            string customMetadata1,
            string customMetadata2)
        {
            // Mapping: logid is SpanId, cfr_pid the trace id, related_logid the session id,
            // createdByUni the origin, customMetadata1 Note and customMetadata2 the label. The
            // dictionary is kept by reference, so later changes by the caller show through
            // Attributes.
            this.spanId = logid;
            this.attributes = attributes;
            this.traceId = cfr_pid;
            this.sessionId = related_logid;
            this.startTicks = recordedAtTicks;
            this.origin = createdByUni;
            this.note = customMetadata1;
            this.label = customMetadata2;
        }

        public SpanExport(App.Metrics2.TraceSpan logEntry)
        {
            // Needs a non-null span and context. The values are the context's own sequences, not
            // copies. The collection initializer calls Add, so it throws ArgumentException if two
            // string-table keys are equal.
            this.attributes = new Dictionary<string, object>
            {
                { Resources.StringTable.EventsKey(), logEntry.Context.Events },
                { Resources.StringTable.AttributesKey(), logEntry.Context.Attributes },
                { Resources.StringTable.LinksKey(), logEntry.Context.Links }
            };

            this.spanId = logEntry.Id;
            // Guid.ToString() uses the "D" format: 32 hex digits in hyphenated groups, 36
            // characters.
            this.traceId = logEntry.TraceId.ToString();
            this.sessionId = logEntry.SessionId.ToString();
            this.label = logEntry.Label;
            this.startTicks = logEntry.StartTicks;
            // Note is never assigned on this path, so it stays null.
            this.origin = logEntry.Origin;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Guid spanId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Dictionary<string,
                object> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string traceId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string sessionId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly long startTicks;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string origin;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string note;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string label;
    }
}
