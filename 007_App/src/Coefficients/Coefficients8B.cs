/*
 * Stores eight doubles that are fixed once the constructor runs and read back through virtual
 * get-only properties marked with LevelLabelDescriptor. The constructor is the only code in this
 * class that writes them.
 */
using App.Descriptors;
using Models2;

namespace Coefficients;

public class Coefficients8B : ModelBase, IVectorLike, ElementFilterItem, IEntity, IBounded
{
    [LevelLabelDescriptor]
    public virtual double Component1 { get; }

    [LevelLabelDescriptor]
    public virtual double Component2 { get; }

    [LevelLabelDescriptor]
    public virtual double Component3 { get; }

    [LevelLabelDescriptor]
    public virtual double Component4 { get; }

    [LevelLabelDescriptor]
    public virtual double Component5 { get; }

    [LevelLabelDescriptor]
    public virtual double Component6 { get; }

    [LevelLabelDescriptor]
    public virtual double Component7 { get; }

    /// <summary>
    /// Like the other seven properties, this one is virtual, so a derived class can return
    /// something other than the stored value.
    /// </summary>
    [LevelLabelDescriptor]
    public virtual double Component8 { get; }

    /// <summary>
    /// Copies each argument to the property with the same number, with no validation, rounding or
    /// conversion.
    /// </summary>
    public Coefficients8B(double component1, double component2, double component3, double component4, double component5, double component6, double component7, double component8)
    {
        Component1 = component1;
        Component2 = component2;
        Component3 = component3;
        Component4 = component4;
        Component5 = component5;
        Component6 = component6;
        Component7 = component7;
        Component8 = component8;
    }
}
