using System.Diagnostics;

namespace Model
{
    /// <summary>
    /// Extends GraphItem with start and end curve segments and a duration.
    /// </summary>
    public class RangedItem : GraphItem
    {
        /// <summary>
        /// Both end segments start null and must be set before use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        x22e585460b2c5857.CurveSegment startPoint = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        x22e585460b2c5857.CurveSegment endPoint = null;

        /// <summary>
        /// Starts at zero, not NaN as ScaledItem does for its unset numbers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double duration = 0;

        public virtual x22e585460b2c5857.CurveSegment StartPoint
        {
            get => startPoint;
            set => startPoint = value;
        }

        public virtual x22e585460b2c5857.CurveSegment EndPoint
        {
            get => endPoint;
            set => endPoint = value;
        }

        public virtual double Duration
        {
            get => duration;
            set => duration = value;
        }
    }
}
