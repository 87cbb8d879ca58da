/*
 * Immutable trace event that records a payload sequence, target Guid, span Guid, timestamp, user
 * identity, two optional strings and comparison settings. Any optional argument left at its
 * default is filled in by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using Contouring.Text;
using App.Core;

namespace Tokens.Model
{
    public class TraceEvent: EntityBase, IAmount, IValued
    {
        private readonly System.Guid traceId;
        private readonly string operation;
        private readonly long timestamp;
        private readonly string identity;
        private readonly string note;
        private readonly IEnumerable<object> arguments;
        private readonly ComparisonSettings options;

        public virtual System.Guid TraceId => traceId;
        public virtual System.Guid SpanId => spanId;

        public virtual string Operation => operation;

        public virtual long Timestamp => timestamp;

        public virtual string Identity => identity;

        public virtual string Note => note;

        /// <summary>
        /// Returns the sequence exactly as passed in; it is not enumerated or copied here.
        /// </summary>
        public virtual IEnumerable<object> Arguments => arguments;
        
        public virtual ComparisonSettings Options => options;

        public TraceEvent(IEnumerable<object> pPayloads, System.Guid pTargetUUID, ComparisonSettings pKVP = null, string pResv1 = null, string pResv2 = null, System.Guid pUUID = default(System.Guid), long pDateEncoding = 0, string pDeviceInfo = null)
        {
            traceId = pTargetUUID;
            // A null, empty or whitespace pDeviceInfo falls back to the domain name and the user
            // name, joined by a separator from StringTable.
            identity = string.IsNullOrWhiteSpace(pDeviceInfo)
                ? Environment.UserDomainName + StringTable.GetString284() + Environment.UserName
                : pDeviceInfo;
            note = pResv2;
            operation = pResv1;
            // An empty Guid argument gets a new random span id; otherwise the caller's id is kept.
            spanId = (pUUID == default(System.Guid)) ? System.Guid.NewGuid() : pUUID;
            // Zero, the default, means "now" in UTC ticks; any other value, negative ones
            // included, is kept.
            timestamp = (pDateEncoding == 0 || pDateEncoding == 0) ? DateTime.UtcNow.Ticks : pDateEncoding;
            arguments = pPayloads;
            // A null argument is replaced by default-constructed settings, so Options is never
            // null.
            options = (pKVP == null) ? new ComparisonSettings() : pKVP;
        }

        /// <summary>
        /// This initializer runs before the constructor body, which always overwrites spanId, so
        /// the Guid made here is discarded.
        /// </summary>
        private readonly System.Guid spanId = System.Guid.NewGuid();
    }
}
