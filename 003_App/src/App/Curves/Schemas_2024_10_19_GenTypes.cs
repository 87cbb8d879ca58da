/*
 * Declares fourteen immutable value holders in App.Curves that differ only in their names and in
 * how many double components they carry. One has five components, two have six, eight have seven
 * and three have eight. Each one takes its values by position through a single constructor, stores
 * them in readonly fields and exposes them through virtual getter-only properties marked with
 * Annotations4.IndexLabelTag. No type refers to another, there is no shared static state, and no
 * call order is needed beyond construction. The directive switches off every compiler warning for
 * the rest of the file, because nothing restores them.
 */
#pragma warning disable
namespace App.Curves
{
    /// <summary>
    /// Holds seven doubles fixed at construction. The class is not partial and declares nothing for
    /// the interfaces it lists. Whatever those interfaces require must therefore be met by the
    /// Component properties, by App.Core.EntityBase, or by default implementations. A new interface
    /// member without a default would need an implementation here or in the base class.
    /// </summary>
    public class ProfileSevenA : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// Only the constructor writes this field, and readonly forbids any later write. For the
        /// life of the instance it keeps the value passed as value1.
        /// </summary>
        private readonly double component1;

        private readonly double component2;

        private readonly double component3;

        private readonly double component4;

        private readonly double component5;

        private readonly double component6;

        private readonly double component7;

        /// <summary>
        /// The attribute is on the property, not on the backing field, so reflection that searches
        /// for Annotations4.IndexLabelTag finds it on Component1 through Component7 only. The
        /// getter is virtual, so a subclass may override it, and a caller holding a ProfileSevenA
        /// reference then sees the override rather than component1.
        /// </summary>
        [Annotations4.IndexLabelTag]
        public virtual double Component1
        {
            get
            {
                return component1;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component2
        {
            get
            {
                return component2;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component3
        {
            get
            {
                return component3;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component4
        {
            get
            {
                return component4;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component5
        {
            get
            {
                return component5;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component6
        {
            get
            {
                return component6;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component7
        {
            get
            {
                return component7;
            }
        }

        /// <summary>
        /// Arguments map by position: new ProfileSevenA(1.0, 2.0, 3.0, 4.0, 5.0, 6.0, 7.0) gives
        /// Component3 == 3.0 and Component7 == 7.0. All seven parameters have the same type, so
        /// swapping two of them still compiles and goes unnoticed. Nothing is checked, so NaN,
        /// infinities and negative values are stored as given.
        /// </summary>
        public ProfileSevenA(double value1, double value2, double value3, double value4, double value5, double value6, double value7)
        {
            // No base call is written, so the parameterless constructor of App.Core.EntityBase
            // runs before these assignments. That base constructor must exist and be accessible.
            component1 = value1;
            component2 = value2;
            component3 = value3;
            component4 = value4;
            component5 = value5;
            component6 = value6;
            component7 = value7;
        }
    }

    /// <summary>
    /// Same shape as ProfileSevenA, with seven doubles, the same base and interfaces, and the same
    /// attribute on each getter. The two are unrelated classes beyond App.Core.EntityBase, so a
    /// ProfileSevenA cannot be passed where a ProfileSevenB is expected, even when the values are
    /// identical.
    /// </summary>
    public class ProfileSevenB : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// Each of the seven fields is assigned exactly once, in the constructor below. A field
        /// added here stays at the double default of 0.0 unless the constructor is extended as
        /// well.
        /// </summary>
        private readonly double component1;

        private readonly double component2;

        private readonly double component3;

        private readonly double component4;

        private readonly double component5;

        private readonly double component6;

        private readonly double component7;

        /// <summary>
        /// Returns the stored value unchanged on every call, with no caching, conversion or
        /// rounding.
        /// </summary>
        [Annotations4.IndexLabelTag]
        public virtual double Component1
        {
            get
            {
                return component1;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component2
        {
            get
            {
                return component2;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component3
        {
            get
            {
                return component3;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component4
        {
            get
            {
                return component4;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component5
        {
            get
            {
                return component5;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component6
        {
            get
            {
                return component6;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component7
        {
            get
            {
                return component7;
            }
        }

        /// <summary>
        /// Example: new ProfileSevenB(0.5, -1.0, double.NaN, 0, 0, 0, 0) stores NaN in component3.
        /// Component3 later returns NaN, and any == comparison against it is false, including a
        /// comparison with itself.
        /// </summary>
        public ProfileSevenB(double value1, double value2, double value3, double value4, double value5, double value6, double value7)
        {
            component1 = value1;
            component2 = value2;
            component3 = value3;
            component4 = value4;
            component5 = value5;
            component6 = value6;
            component7 = value7;
        }
    }

    /// <summary>
    /// Another seven-component holder. Its fields are readonly and its properties have no setters,
    /// so the stored components cannot change after the constructor returns; only an overriding
    /// getter in a subclass can report something different.
    /// </summary>
    public class ProfileSevenC : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// An explicit field rather than an auto-property: the constructor writes it, and the
        /// matching Component property only reads it.
        /// </summary>
        private readonly double component1;

        private readonly double component2;

        private readonly double component3;

        private readonly double component4;

        private readonly double component5;

        private readonly double component6;

        private readonly double component7;

        /// <summary>
        /// An override in a subclass can change what this getter returns but cannot add a setter,
        /// because the base property declares none to override.
        /// </summary>
        [Annotations4.IndexLabelTag]
        public virtual double Component1
        {
            get
            {
                return component1;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component2
        {
            get
            {
                return component2;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component3
        {
            get
            {
                return component3;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component4
        {
            get
            {
                return component4;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component5
        {
            get
            {
                return component5;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component6
        {
            get
            {
                return component6;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component7
        {
            get
            {
                return component7;
            }
        }

        /// <summary>
        /// Argument order is the only link between value1..value7 and Component1..Component7. A
        /// call site that builds the arguments from a list must keep that order: values[0] becomes
        /// Component1 and values[6] becomes Component7.
        /// </summary>
        public ProfileSevenC(double value1, double value2, double value3, double value4, double value5, double value6, double value7)
        {
            component1 = value1;
            component2 = value2;
            component3 = value3;
            component4 = value4;
            component5 = value5;
            component6 = value6;
            component7 = value7;
        }
    }

    /// <summary>
    /// Seven-component holder with the same members as the others of its size. No Equals,
    /// GetHashCode or ToString override is declared here, so equality and text form come from
    /// App.Core.EntityBase or object, not from comparing components.
    /// </summary>
    public class ProfileSevenD : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// Negative zero is kept as given. If value1 is -0.0, Component1 returns -0.0, which ==
        /// 0.0, yet 1.0 / Component1 gives negative infinity.
        /// </summary>
        private readonly double component1;

        private readonly double component2;

        private readonly double component3;

        private readonly double component4;

        private readonly double component5;

        private readonly double component6;

        private readonly double component7;

        /// <summary>
        /// Each of the seven getters reads only its own field. A change to one property does not
        /// affect the other six.
        /// </summary>
        [Annotations4.IndexLabelTag]
        public virtual double Component1
        {
            get
            {
                return component1;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component2
        {
            get
            {
                return component2;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component3
        {
            get
            {
                return component3;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component4
        {
            get
            {
                return component4;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component5
        {
            get
            {
                return component5;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component6
        {
            get
            {
                return component6;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component7
        {
            get
            {
                return component7;
            }
        }

        /// <summary>
        /// Nothing is computed during construction, so extreme inputs such as double.MaxValue or
        /// double.PositiveInfinity are stored without overflow or error. Any arithmetic on them
        /// happens only in callers.
        /// </summary>
        public ProfileSevenD(double value1, double value2, double value3, double value4, double value5, double value6, double value7)
        {
            component1 = value1;
            component2 = value2;
            component3 = value3;
            component4 = value4;
            component5 = value5;
            component6 = value6;
            component7 = value7;
        }
    }

    /// <summary>
    /// Seven-component holder. Callers can pass int or long arguments because both convert
    /// implicitly to double. A long above 2^53 may lose precision in that conversion:
    /// 9007199254740993 is stored as 9007199254740992.
    /// </summary>
    public class ProfileSevenE : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        private readonly double component1;

        private readonly double component2;

        private readonly double component3;

        private readonly double component4;

        private readonly double component5;

        private readonly double component6;

        private readonly double component7;

        /// <summary>
        /// Marked with the same attribute as every other ComponentN property in the file. Code that
        /// lists attributed properties by reflection sees seven entries for this type.
        /// </summary>
        [Annotations4.IndexLabelTag]
        public virtual double Component1
        {
            get
            {
                return component1;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component2
        {
            get
            {
                return component2;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component3
        {
            get
            {
                return component3;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component4
        {
            get
            {
                return component4;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component5
        {
            get
            {
                return component5;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component6
        {
            get
            {
                return component6;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component7
        {
            get
            {
                return component7;
            }
        }

        /// <summary>
        /// Named arguments such as new ProfileSevenE(value1: a, value7: g, ...) let a caller list
        /// values in any order and still bind each one to the intended component. This avoids
        /// silent swaps between same-typed parameters.
        /// </summary>
        public ProfileSevenE(double value1, double value2, double value3, double value4, double value5, double value6, double value7)
        {
            component1 = value1;
            component2 = value2;
            component3 = value3;
            component4 = value4;
            component5 = value5;
            component6 = value6;
            component7 = value7;
        }
    }

    /// <summary>
    /// Seven-component holder whose members match ProfileSevenA through ProfileSevenE. Only the
    /// type name tells these classes apart; their behavior is the same.
    /// </summary>
    public class ProfileSevenF : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// Readonly ensures that only this class's constructor can write the field. A subclass
        /// constructor cannot assign it and can only supply the value through the base constructor
        /// call.
        /// </summary>
        private readonly double component1;

        private readonly double component2;

        private readonly double component3;

        private readonly double component4;

        private readonly double component5;

        private readonly double component6;

        private readonly double component7;

        /// <summary>
        /// Virtual dispatch applies on every read. Code that reads Component1 through a
        /// ProfileSevenF reference gets a subclass override if one exists.
        /// </summary>
        [Annotations4.IndexLabelTag]
        public virtual double Component1
        {
            get
            {
                return component1;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component2
        {
            get
            {
                return component2;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component3
        {
            get
            {
                return component3;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component4
        {
            get
            {
                return component4;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component5
        {
            get
            {
                return component5;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component6
        {
            get
            {
                return component6;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component7
        {
            get
            {
                return component7;
            }
        }

        /// <summary>
        /// This is the only constructor, so there is no parameterless form. Every creation site
        /// must supply all seven values, and a call with six or eight arguments does not compile.
        /// </summary>
        public ProfileSevenF(double value1, double value2, double value3, double value4, double value5, double value6, double value7)
        {
            component1 = value1;
            component2 = value2;
            component3 = value3;
            component4 = value4;
            component5 = value5;
            component6 = value6;
            component7 = value7;
        }
    }

    /// <summary>
    /// Holds six doubles instead of seven. It has no Component7, so code written for the
    /// seven-component types cannot read that property from it.
    /// </summary>
    public class ProfileSixA : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// One of six readonly fields, each fixed by the constructor and read only by its matching
        /// property.
        /// </summary>
        private readonly double component1;

        private readonly double component2;

        private readonly double component3;

        private readonly double component4;

        private readonly double component5;

        private readonly double component6;

        /// <summary>
        /// Returns component1 as stored. As with the other getters, no validation is applied on
        /// read.
        /// </summary>
        [Annotations4.IndexLabelTag]
        public virtual double Component1
        {
            get
            {
                return component1;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component2
        {
            get
            {
                return component2;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component3
        {
            get
            {
                return component3;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component4
        {
            get
            {
                return component4;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component5
        {
            get
            {
                return component5;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component6
        {
            get
            {
                return component6;
            }
        }

        /// <summary>
        /// Six positional doubles: new ProfileSixA(1, 2, 3, 4, 5, 6) gives Component1 == 1.0 and
        /// Component6 == 6.0, the int literals being widened to double.
        /// </summary>
        public ProfileSixA(double value1, double value2, double value3, double value4, double value5, double value6)
        {
            component1 = value1;
            component2 = value2;
            component3 = value3;
            component4 = value4;
            component5 = value5;
            component6 = value6;
        }
    }

    /// <summary>
    /// Six-component holder that matches ProfileSixA member for member while remaining a separate
    /// type, so the two do not convert into each other.
    /// </summary>
    public class ProfileSixB : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// Values kept here are exactly those passed to the constructor. Unassigned doubles would
        /// read as 0.0, but every field of this class is assigned.
        /// </summary>
        private readonly double component1;

        private readonly double component2;

        private readonly double component3;

        private readonly double component4;

        private readonly double component5;

        private readonly double component6;

        /// <summary>
        /// Reflection finds the attribute on six properties of this type, one fewer than on the
        /// seven-component types.
        /// </summary>
        [Annotations4.IndexLabelTag]
        public virtual double Component1
        {
            get
            {
                return component1;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component2
        {
            get
            {
                return component2;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component3
        {
            get
            {
                return component3;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component4
        {
            get
            {
                return component4;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component5
        {
            get
            {
                return component5;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component6
        {
            get
            {
                return component6;
            }
        }

        /// <summary>
        /// No range or finiteness check is made. A NaN or infinite argument reaches the matching
        /// ComponentN getter unchanged.
        /// </summary>
        public ProfileSixB(double value1, double value2, double value3, double value4, double value5, double value6)
        {
            component1 = value1;
            component2 = value2;
            component3 = value3;
            component4 = value4;
            component5 = value5;
            component6 = value6;
        }
    }

    /// <summary>
    /// The smallest holder in the file, with five doubles, the same base class, interfaces and
    /// attribute pattern as the larger ones.
    /// </summary>
    public class ProfileFive : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// First of five readonly fields; the constructor sets all five and nothing else writes
        /// them.
        /// </summary>
        private readonly double component1;

        private readonly double component2;

        private readonly double component3;

        private readonly double component4;

        private readonly double component5;

        /// <summary>
        /// Plain read of component1. Overriding in a subclass is possible because the property is
        /// virtual.
        /// </summary>
        [Annotations4.IndexLabelTag]
        public virtual double Component1
        {
            get
            {
                return component1;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component2
        {
            get
            {
                return component2;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component3
        {
            get
            {
                return component3;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component4
        {
            get
            {
                return component4;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component5
        {
            get
            {
                return component5;
            }
        }

        /// <summary>
        /// Example: new ProfileFive(0.1, 0.2, 0.3, 0.4, 0.5) stores each literal's nearest double.
        /// Component1 + Component2 computed by a caller is 0.30000000000000004, not Component3.
        /// </summary>
        public ProfileFive(double value1, double value2, double value3, double value4, double value5)
        {
            component1 = value1;
            component2 = value2;
            component3 = value3;
            component4 = value4;
            component5 = value5;
        }
    }

    /// <summary>
    /// The largest holders in the file carry eight doubles, and this is the first of three such
    /// types. Component8 exists only on ProfileEightA, ProfileEightB and ProfileEightC.
    /// </summary>
    public class ProfileEightA : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// One of eight readonly fields. The stored state grows with the component count, at eight
        /// bytes per double plus whatever App.Core.EntityBase holds.
        /// </summary>
        private readonly double component1;

        private readonly double component2;

        private readonly double component3;

        private readonly double component4;

        private readonly double component5;

        private readonly double component6;

        private readonly double component7;

        private readonly double component8;

        /// <summary>
        /// Same attributed, virtual, getter-only pattern as every other ComponentN property.
        /// </summary>
        [Annotations4.IndexLabelTag]
        public virtual double Component1
        {
            get
            {
                return component1;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component2
        {
            get
            {
                return component2;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component3
        {
            get
            {
                return component3;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component4
        {
            get
            {
                return component4;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component5
        {
            get
            {
                return component5;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component6
        {
            get
            {
                return component6;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component7
        {
            get
            {
                return component7;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component8
        {
            get
            {
                return component8;
            }
        }

        /// <summary>
        /// Eight positional doubles: value8 becomes Component8. Passing seven arguments does not
        /// compile, which keeps seven- and eight-component call sites from being mixed up silently.
        /// </summary>
        public ProfileEightA(double value1, double value2, double value3, double value4, double value5, double value6, double value7, double value8)
        {
            component1 = value1;
            component2 = value2;
            component3 = value3;
            component4 = value4;
            component5 = value5;
            component6 = value6;
            component7 = value7;
            component8 = value8;
        }
    }

    /// <summary>
    /// Eight-component holder matching ProfileEightA in every member. Only the class name differs,
    /// so code that must treat both alike has to rely on the shared base class or interfaces.
    /// </summary>
    public class ProfileEightB : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// Set once in the constructor from value1 and never reassigned.
        /// </summary>
        private readonly double component1;

        private readonly double component2;

        private readonly double component3;

        private readonly double component4;

        private readonly double component5;

        private readonly double component6;

        private readonly double component7;

        private readonly double component8;

        /// <summary>
        /// Every read returns the same value for a given instance unless a subclass overrides this
        /// getter.
        /// </summary>
        [Annotations4.IndexLabelTag]
        public virtual double Component1
        {
            get
            {
                return component1;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component2
        {
            get
            {
                return component2;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component3
        {
            get
            {
                return component3;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component4
        {
            get
            {
                return component4;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component5
        {
            get
            {
                return component5;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component6
        {
            get
            {
                return component6;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component7
        {
            get
            {
                return component7;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component8
        {
            get
            {
                return component8;
            }
        }

        /// <summary>
        /// Example: new ProfileEightB(1, 1, 1, 1, 1, 1, 1, double.NegativeInfinity) stores negative
        /// infinity as component8, and Component8 returns it as is.
        /// </summary>
        public ProfileEightB(double value1, double value2, double value3, double value4, double value5, double value6, double value7, double value8)
        {
            component1 = value1;
            component2 = value2;
            component3 = value3;
            component4 = value4;
            component5 = value5;
            component6 = value6;
            component7 = value7;
            component8 = value8;
        }
    }

    /// <summary>
    /// Third eight-component holder, with the same members and rules as ProfileEightA and
    /// ProfileEightB.
    /// </summary>
    public class ProfileEightC : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// Assigned only from value1. Adding a ninth component would need a new field, a new
        /// property and a new constructor parameter together.
        /// </summary>
        private readonly double component1;

        private readonly double component2;

        private readonly double component3;

        private readonly double component4;

        private readonly double component5;

        private readonly double component6;

        private readonly double component7;

        private readonly double component8;

        /// <summary>
        /// Reading this property has no side effects, so callers may read it any number of times
        /// and in any order.
        /// </summary>
        [Annotations4.IndexLabelTag]
        public virtual double Component1
        {
            get
            {
                return component1;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component2
        {
            get
            {
                return component2;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component3
        {
            get
            {
                return component3;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component4
        {
            get
            {
                return component4;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component5
        {
            get
            {
                return component5;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component6
        {
            get
            {
                return component6;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component7
        {
            get
            {
                return component7;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component8
        {
            get
            {
                return component8;
            }
        }

        /// <summary>
        /// Positional mapping again: the n-th argument becomes ComponentN, for n from 1 to 8.
        /// Duplicate values are allowed and stored independently.
        /// </summary>
        public ProfileEightC(double value1, double value2, double value3, double value4, double value5, double value6, double value7, double value8)
        {
            component1 = value1;
            component2 = value2;
            component3 = value3;
            component4 = value4;
            component5 = value5;
            component6 = value6;
            component7 = value7;
            component8 = value8;
        }
    }

    /// <summary>
    /// Seven-component holder declared after the eight-component ones. Apart from its name it is
    /// identical to ProfileSevenA, including the implicit base constructor call.
    /// </summary>
    public class ProfileSevenG : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// Readonly field for value1; no method in this class writes it again.
        /// </summary>
        private readonly double component1;

        private readonly double component2;

        private readonly double component3;

        private readonly double component4;

        private readonly double component5;

        private readonly double component6;

        private readonly double component7;

        /// <summary>
        /// The getter only returns the field, so any change in behavior must come from a subclass
        /// override.
        /// </summary>
        [Annotations4.IndexLabelTag]
        public virtual double Component1
        {
            get
            {
                return component1;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component2
        {
            get
            {
                return component2;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component3
        {
            get
            {
                return component3;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component4
        {
            get
            {
                return component4;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component5
        {
            get
            {
                return component5;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component6
        {
            get
            {
                return component6;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component7
        {
            get
            {
                return component7;
            }
        }

        /// <summary>
        /// Arguments are copied into the fields one to one: new ProfileSevenG(7, 6, 5, 4, 3, 2, 1)
        /// gives Component1 == 7.0 and Component7 == 1.0, with no sorting or reordering.
        /// </summary>
        public ProfileSevenG(double value1, double value2, double value3, double value4, double value5, double value6, double value7)
        {
            component1 = value1;
            component2 = value2;
            component3 = value3;
            component4 = value4;
            component5 = value5;
            component6 = value6;
            component7 = value7;
        }
    }

    /// <summary>
    /// Last type in the file, with seven doubles, the same base and interfaces, and every component
    /// attributed and virtual.
    /// </summary>
    public class ProfileSevenH : App.Core.EntityBase, Portfolio2.DetailedElement, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        /// <summary>
        /// Written only by the constructor. Like every field in this file, it has no initializer,
        /// so the constructor is the sole source of its value.
        /// </summary>
        private readonly double component1;

        private readonly double component2;

        private readonly double component3;

        private readonly double component4;

        private readonly double component5;

        private readonly double component6;

        private readonly double component7;

        /// <summary>
        /// Returns component1 as stored, with the same virtual and attribute rules as the other
        /// ComponentN getters.
        /// </summary>
        [Annotations4.IndexLabelTag]
        public virtual double Component1
        {
            get
            {
                return component1;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component2
        {
            get
            {
                return component2;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component3
        {
            get
            {
                return component3;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component4
        {
            get
            {
                return component4;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component5
        {
            get
            {
                return component5;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component6
        {
            get
            {
                return component6;
            }
        }

        [Annotations4.IndexLabelTag]
        public virtual double Component7
        {
            get
            {
                return component7;
            }
        }

        /// <summary>
        /// Assigns all seven fields in order before returning. Because no method of this class
        /// reads them during construction, the order of these assignments does not matter.
        /// </summary>
        public ProfileSevenH(double value1, double value2, double value3, double value4, double value5, double value6, double value7)
        {
            component1 = value1;
            component2 = value2;
            component3 = value3;
            component4 = value4;
            component5 = value5;
            component6 = value6;
            component7 = value7;
        }
    }
}
