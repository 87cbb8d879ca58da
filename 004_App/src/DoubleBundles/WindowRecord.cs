/*
 * Holds eight physical quantities, lift, drag, thrust, torque, mass, inertia, damping and
 * stiffness, as read-only SingleOrder doubles set only by the constructor.
 */
using App.Items;

namespace DoubleBundles;

/// <summary>
/// 力学的な値を保持するクラス
/// </summary>
public class WindowRecord : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
{
    [SingleOrder]
    public virtual double Lift { get; }
    [SingleOrder]
    public virtual double Drag { get; }
    [SingleOrder]
    public virtual double Thrust { get; }
    [SingleOrder]
    public virtual double Torque { get; }
    [SingleOrder]
    public virtual double Mass { get; }
    [SingleOrder]
    public virtual double Inertia { get; }
    [SingleOrder]
    public virtual double Damping { get; }
    [SingleOrder]
    public virtual double Stiffness { get; }

    /// <summary>
    /// Eight positional doubles of one type, so argument order is the only guard against mixing
    /// them up; each is stored without change.
    /// </summary>
    public WindowRecord(double lift, double drag, double thrust, double torque,
        double mass, double inertia, double damping, double stiffness)
    {
        Lift = lift;
        Drag = drag;
        Thrust = thrust;
        Torque = torque;
        Mass = mass;
        Inertia = inertia;
        Damping = damping;
        Stiffness = stiffness;
    }
}
