/*
 * Extends GraphNode with a Weight that starts at 0 and two Curve3 bounds, Min and Max, that start
 * null; nothing checks Weight against them or relates Min to Max.
 */
using System.Diagnostics;
namespace Model
{
    public class WeightedGraphNode :GraphNode
    {
        #region 属性设置
        public virtual Geometry.Model.Curve3 Min { get => min; set => min = value; }
        public virtual Geometry.Model.Curve3 Max { get => max; set => max = value; }
        public virtual double Weight { get => weight; set => weight = value; }
        #endregion
        #region 字段设置
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.Curve3 min = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Model.Curve3 max = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight = 0;
        #endregion
    }
}
