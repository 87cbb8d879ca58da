/*
 * Holds one record of parameters: a target type, two flags, a signal mode and two small numeric
 * thresholds. Each value sits behind a virtual property over a private field. Explicit casts from
 * a Type or a SignalLevel build a new set with just that one value filled in, and every other
 * field keeps its default.
 */
using Extensions;
using Configuration3;
using App.Contracts3;
using App.Settings2;
using System;
using System.Diagnostics;
using System.Windows;
using Newtonsoft.Json;
                    
namespace Configuration3

{ public class ParameterSet : IRecord { public virtual Type TargetType   { get { return targetType; } set { targetType = value; } } 
                       public virtual bool Active    { get { return active; } set { active = value; } } 
                       public virtual SignalLevel Mode      { get { return mode; } set { mode = value; } } 
                       [SettingProfile25]
                       public virtual double Tolerance  { get { return tolerance; } set { tolerance = value; } } 
                       public virtual bool Enabled    { get { return enabled; } set { enabled = value; } } 
                       public virtual double Epsilon  { get { return epsilon; } set { epsilon = value; } }
                       
                       /// <summary>
                       /// For example, (ParameterSet)typeof(string) gives TargetType string, Active
                       /// false, Mode Default2, Tolerance 1e-3, Enabled true and Epsilon 1e-6.
                       /// </summary>
                       public static explicit operator ParameterSet(Type value) { return new ParameterSet { TargetType = value }; }
                       public static explicit operator ParameterSet(SignalLevel value) { return new ParameterSet { Mode = value }; }

                       /// <summary>
                       /// The backing fields are hidden from the debugger's variable view, so a
                       /// watch shows only the properties. Their initializers are the defaults that
                       /// both casts rely on.
                       /// </summary>
                       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                       private Type targetType = null;
                       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                       private bool active = false;
                       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                       private SignalLevel mode = SignalLevel.Default2;
                       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                       private double tolerance = 1.0E-3;
                       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                       private bool enabled = true;
                       [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                       private double epsilon = 1.0E-6; 
} }
