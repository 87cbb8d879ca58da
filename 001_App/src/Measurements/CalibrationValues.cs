/*
 * Holds six gain values and a step count as a mutable record that derives from
 * App.Contracts3.EntityBase and declares IDataSnapshot, IEntity and IRecord. Every property just
 * reads or writes its private field, with no validation or change notification.
 */
using System.Diagnostics;

namespace Measurements
{
    public class CalibrationValues : App.Contracts3.EntityBase, IDataSnapshot, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        public virtual double GainA { get { return gainA; } set { gainA = value; } }
        public virtual double GainB { get { return gainB; } set { gainB = value; } }
        public virtual double GainC { get { return gainC; } set { gainC = value; } }
        public virtual double GainD { get { return gainD; } set { gainD = value; } }
        public virtual double GainE { get { return gainE; } set { gainE = value; } }
        public virtual double GainF { get { return gainF; } set { gainF = value; } }
        public virtual int StepCount { get { return stepCount; } set { stepCount = value; } }
        /// <summary>
        /// DebuggerBrowsable Never hides each backing field from the debugger's variable windows,
        /// so a watched instance shows each value once, through its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double gainA = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double gainB = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double gainC = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double gainD = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double gainE = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double gainF = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int stepCount = 0;
    }
}
