/*
 * An immutable note that pairs a required tick count with an optional reason, empty by default.
 */
namespace Records2
{
    public class TimedNote : IDescribed, IIdentified, IIndexed
    {
        public virtual long Ticks { get; } = -1L;
        public virtual string Reason { get; } = "";

        public TimedNote(long ticks, string reason = "")
        {
            Ticks = ticks;
            Reason = reason;
        }
    }
}
