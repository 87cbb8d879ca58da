/*
 * TorqueSettings holds a Wrapper config, a torque and a ratio as plain settable values, with no
 * checks on either number.
 */
using System.ComponentModel;
using MathNet.Numerics.LinearAlgebra.Complex;
using MathNet.Numerics.LinearAlgebra.Double;
using UnitsNet;
using Core.Models;
using Model.Offsets;
using Layout.Rules;

namespace Measurements2
{
    public class TorqueSettings : App.Contracts3.EntityBase, Records4.IComponent, Records4.IDescribable, App.Contracts3.IRecord
    {
        public virtual global::Core.Models.Wrapper Config { get => config__BackingField; set => config__BackingField = value; }
        [App.Settings2.TitleEntry]
        public virtual double Torque { get => torque__BackingField; set => torque__BackingField = value; }
        public virtual double Ratio { get => ratio__BackingField; set => ratio__BackingField = value; }

        /// <summary>
        /// Each instance gets its own new Wrapper, so Config is non-null by default. Two settings
        /// objects share a Wrapper only if a caller assigns the same one to both.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Core.Models.Wrapper config__BackingField = new Wrapper();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double torque__BackingField = 0;
        /// <summary>
        /// Ratio starts at 0, like Torque.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double ratio__BackingField = 0;
    }
}
