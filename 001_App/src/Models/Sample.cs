/*
 * Holds a sample's detail node and weight as virtual properties over private fields hidden from
 * the debugger, so debug views list only the properties.
 */
using System.Diagnostics;
using App.Contracts3;
using App.Graph2;
using Conversion;
using App.Settings2;

namespace Models
{
    public class Sample : EntityBase, ConversionInput, IEntity, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Node details = new Node();
        public virtual Node Details { get => details; set => details = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight = 0;
        [SettingProfile05]
        public virtual double Weight { get => weight; set => weight = value; }
    }
}
