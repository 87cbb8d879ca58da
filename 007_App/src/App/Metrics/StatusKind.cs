// Written from its callers (App/Metrics/Statistics.cs, App/Tracking/ElementRef.cs): the status of a
// statistic or tracked element; only the starting value None is named.
namespace App.Tracking
{
    public enum StatusKind { None }
}
