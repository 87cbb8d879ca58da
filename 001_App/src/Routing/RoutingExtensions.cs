using App.Attachments;
using Diagnostics;

namespace Routing
{
    /// <summary>
    /// The log listeners the routing code attaches
    /// around a geometry step whose failures are expected (a path without a normal is filtered out,
    /// polygons that match are merged). Records raised while a listener is attached are
    /// kept as notes, so they are not reported as errors or warnings after the command.
    /// </summary>
    public static class RoutingExtensions
    {
        public static void LogWhenFiltered(object sender, TimestampedRecord record)
        {
            if (record != null) record.State = AccessMode.Read;
        }

        public static void LogWhenMatched(object sender, TimestampedRecord record)
        {
            if (record != null) record.State = AccessMode.Read;
        }
    }
}
