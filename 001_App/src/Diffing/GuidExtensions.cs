/*
 * Converts an object to a Guid. Its string form is parsed first, then a TraceMarker or TraceEvent
 * supplies its own id; otherwise the method returns false with Guid.Empty, logging only when the
 * value is null.
 */
using System;

namespace Diffing
{
    public static class GuidExtensions
    {
        public static bool TryGetGuid(this object value, out Guid id)
        {
            if (value == null) {
                Diagnostics.Logger.LogError(Resources.StringTable.NullGuidSource());
                id = Guid.Empty;
                return false;
            }

            id = Guid.Empty;
            // Parsing comes first, so a marker or event whose ToString already parses as a Guid
            // returns that value instead of its stored id.
            if (!Guid.TryParse(value.ToString(), out id)) {
                if (value is App.Metrics2.TraceMarker vId) {
                    id = vId.MarkerId;
                    return true;
                }

                if (value is App.Metrics2.TraceEvent famId) {
                    id = famId.EventId;
                    return true;
                }

                return false;
            }

            return true;
        }
    }
}
