/*
 * Derives a `Guid` from any object in a fixed order. It first tries to parse the object's
 * `ToString()`, then uses a `CorrelationInfo`'s `Id5` or a `TraceEvent`'s `TraceId`. A null object
 * is logged, and every failure leaves `Guid.Empty`.
 */
using System;
using Tokens.Model;
using Diagnostics2;
using Contouring.Text;
using App.Core;

namespace ObjectComparison
{
    public static class GuidExtensions
    {
        public static bool TryParseGuid(this object obj, out Guid guid)
        {
            if (obj == null)
            {
                Logger.LogError(StringTable.NullGuidSourceMessage());
                guid = Guid.Empty;
                return false;
            }
            guid = Guid.Empty;
            // Text parsing is tried first, so an object whose string form parses as a Guid never
            // reaches the type checks below.
            if (Guid.TryParse(obj.ToString(), out guid)) return true;
            var r = obj as CorrelationInfo;
            if (r != null)
            {
                guid = r.Id5;
                return true;
            }
            var m = obj as TraceEvent;
            if (m != null)
            {
                guid = m.TraceId;
                return true;
            }
            // `guid` is still `Guid.Empty` here, because a failed `TryParse` writes the empty
            // value.
            return false;
        }
    }
}
