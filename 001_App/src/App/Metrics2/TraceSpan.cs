/*
 * Holds the data of one span. TraceSpan stores its identifiers, start time, origin and label, plus
 * a TraceSnapshot as its context. The snapshot groups the span's event, attribute, link and tag
 * sequences, its TraceNode list and a TraceSettings. TraceSettings is mutable and holds on/off
 * flags, a QueryConfig sampler and a list of processor delegates. TraceNode is a mutable key/value
 * pair with a list of INoted children. TraceSpan and TraceSnapshot are read-only after
 * construction, while TraceSettings and TraceNode can be changed in place by anyone holding them.
 */
using System;
using System.Collections.Generic;

using App.Contracts3;

namespace App.Metrics2
{
    public class TraceSpan :
            IRecord,
            IDescribed
    {
        public virtual Guid Id => this.id;

        public virtual Guid TraceId => this.traceId;

        public virtual TraceSnapshot Context => this.context;

        public virtual Guid SessionId => this.sessionId;

        public virtual long StartTicks => this.startTicks;

        public virtual string Origin => this.origin;

        public virtual string Label => this.label;

        public TraceSpan(
            Guid id,
            TraceSnapshot context,
            Guid cfr_pid,
            Guid logid,
            long ticksProvidedFromCaller = 0,
            string origin = null,
            string label = null)
        {
            // Each of the three Guids is treated as absent when it equals default(Guid) and is
            // then replaced by a new Guid, so Id, TraceId and SessionId are never default.
            this.id = id == default(Guid) ? Guid.NewGuid() : id;
            // Context is stored without a check; SpanExport(TraceSpan) reads Context.Events and
            // the others directly, so a span with a null context throws there.
            this.context = context;

            // The parameter cfr_pid becomes TraceId and logid becomes SessionId.
            this.traceId = cfr_pid == default(Guid) ? Guid.NewGuid() : cfr_pid;
            this.sessionId = logid == default(Guid) ? Guid.NewGuid() : logid;

            // Zero means "use the current UTC ticks"; negative values are kept, as in TraceEvent.
            this.startTicks = ticksProvidedFromCaller == default(long) || ticksProvidedFromCaller == 0
                    ? DateTime.UtcNow.Ticks
                    : ticksProvidedFromCaller;

            // Null, empty or whitespace origin falls back to the domain name, a string-table
            // separator and the user name.
            this.origin = !string.IsNullOrWhiteSpace(origin)
                    ? origin
                    : Environment.UserDomainName + Resources.StringTable.Text350() + Environment.UserName;

            this.label = label;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Guid id;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Guid traceId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly TraceSnapshot context;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Guid sessionId;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly long startTicks;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string origin;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly string label;
    }
    /// <summary>
    /// Events, attributes, links and options are stored as passed and may be null. Nodes and tags
    /// default to new empty lists, so only those two are guaranteed non-null.
    /// </summary>
    public class TraceSnapshot :
            IRecord,
            IDescribed
    {
        public virtual IEnumerable<object> Events => this.events;

        public virtual IEnumerable<object> Attributes => this.attributes;

        public virtual IEnumerable<object> Links => this.links;

        public virtual IEnumerable<object> Tags => this.tags;

        public virtual IEnumerable<TraceNode> Nodes => this.nodes;

        public virtual TraceSettings Options => this.options;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly IEnumerable<object> events;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly IEnumerable<object> attributes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly IEnumerable<object> links;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly IEnumerable<object> tags;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly IEnumerable<TraceNode> nodes;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly TraceSettings options;

        public TraceSnapshot(
            IEnumerable<object> events,
            IEnumerable<object> attributes,
            IEnumerable<object> links,
            TraceSettings options,
            IEnumerable<TraceNode> nodes = null,
            IEnumerable<object> tags = null)
        {
            this.events = events;
            this.attributes = attributes;
            this.links = links;
            this.options = options;
            this.nodes = nodes ?? new List<TraceNode>();
            this.tags = tags ?? new List<object>();
        }
    }
    /// <summary>
    /// Each instance gets its own sampler, its own empty processor list and the flags Enabled and
    /// Sampled true and Verbose false, because field initializers run per object.
    /// </summary>
    public class TraceSettings :
            IRecord
    {
        public virtual QueryConfig Sampler
        {
            get => sampler;
            set => sampler = value;
        }

        public virtual bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }

        public virtual bool Sampled
        {
            get => sampled;
            set => sampled = value;
        }

        public virtual bool Verbose
        {
            get => verbose;
            set => verbose = value;
        }

        /// <summary>
        /// Each processor takes two objects and a QueryConfig and returns a list of INoted; nothing
        /// in this class calls them, and the setter accepts null or a shared list.
        /// </summary>
        public virtual List<Func<object,
                object,
                QueryConfig,
                List<INoted>>> Processors
        {
            get => processors;
            set => processors = value;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private QueryConfig sampler = new DefaultQuery();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool sampled = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Func<object,
                object,
                QueryConfig,
                List<INoted>>> processors = new List<Func<object,
                        object,
                        QueryConfig,
                        List<INoted>>>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool enabled = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool verbose = false;
    }
    /// <summary>
    /// Children starts as an empty list per node, but the setter can swap it for another list or
    /// null.
    /// </summary>
    public class TraceNode :
            IRecord
    {
        public virtual object Key
        {
            get => key;
            set => key = value;
        }

        public virtual List<INoted> Children
        {
            get => children;
            set => children = value;
        }

        public virtual object Value
        {
            get => value;
            // Inside the setter, value is the implicit parameter, so this.value names the field;
            // in the getter there is no parameter, and value refers to the field.
            set => this.value = value;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private object key;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<INoted> children = new List<INoted>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private object value;
    }
}
