/*
 * Holds six double values fixed at construction, each exposed through a get-only virtual property
 * marked with LevelLabelDescriptor. Because the properties have no setter, the constructor is the
 * only place these values are assigned.
 */
using App.Descriptors;
using Models2;

namespace Coefficients;

public class Coefficients6A : ModelBase, IVectorLike, ElementFilterItem, IEntity, IBounded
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

    /// <summary>
    /// Copies each argument into the property of the same number, without checks, so NaN, infinity
    /// or swapped arguments are stored as given.
    /// </summary>
    public Coefficients6A(double component1, double component2, double component3, double component4, double component5, double component6)
    {
        Component1 = component1;
        Component2 = component2;
        Component3 = component3;
        Component4 = component4;
        Component5 = component5;
        Component6 = component6;
    }
}
