/*
 * Extends GraphItem with a start segment, an end segment and a numeric duration, each held in a
 * debugger-hidden field behind a virtual property.
 */
using System.Diagnostics;

namespace Model
{
    public class RangedItem : GraphItem
    {
        /// <summary>
        /// Both ends start null, so a new item has no range until both are assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ShapeModels.CurveSegment startPoint = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ShapeModels.CurveSegment endPoint = null;

        /// <summary>
        /// Duration starts at 0, is stored as given and is not derived from or checked against the
        /// endpoints.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double duration = 0;

        public virtual ShapeModels.CurveSegment StartPoint
        {
            get => startPoint;
            set => startPoint = value;
        }

        public virtual ShapeModels.CurveSegment EndPoint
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
