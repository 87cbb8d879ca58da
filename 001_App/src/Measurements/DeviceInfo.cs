/*
 * Stores a device model string, a slot count and offset, scale and bias values as a settable
 * record. The properties are virtual, so a derived type can override any getter or setter.
 */
using System.Diagnostics;

namespace Measurements
{
    public class DeviceInfo : App.Contracts3.EntityBase, IDataSnapshot, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        public virtual string Model { get { return model; } set { model = value; } }
        public virtual int SlotCount { get { return slotCount; } set { slotCount = value; } }
        public virtual double Offset { get { return offset; } set { offset = value; } }
        public virtual double Scale { get { return scale; } set { scale = value; } }
        public virtual double Bias { get { return bias; } set { bias = value; } }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string model = Resources.StringTable.Text010();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int slotCount = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double offset = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double scale = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        double bias = 0;
    }
}
