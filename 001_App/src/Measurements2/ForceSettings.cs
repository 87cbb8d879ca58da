/*
 * ForceSettings holds a Wrapper config, a force, a limit and an orientation mode as plain settable
 * values. Each instance starts with its own Wrapper, whose Target is null, with Force and Limit at
 * 0 and Mode set to Horizontal.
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
    public class ForceSettings : App.Contracts3.EntityBase, Records4.IComponent, Records4.IDescribable, App.Contracts3.IRecord
    {
        public virtual global::Core.Models.Wrapper Config { get => config__BackingField; set => config__BackingField = value; }
        [App.Settings2.TitleEntry]
        public virtual double Force { get => force__BackingField; set => force__BackingField = value; }
        public virtual App.Codes.Orientation Mode { get => mode__BackingField; set => mode__BackingField = value; }
        [App.Settings2.SettingProfile24]
        public virtual double Limit { get => limit__BackingField; set => limit__BackingField = value; }

        /// <summary>
        /// A Wrapper is created per instance, so Config is not null on a new object. The setter can
        /// still replace it, including with null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Core.Models.Wrapper config__BackingField = new Wrapper();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double force__BackingField = 0;
        /// <summary>
        /// Mode stays Horizontal until it is assigned.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Codes.Orientation mode__BackingField = App.Codes.Orientation.Horizontal;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double limit__BackingField = 0;
    }
}
