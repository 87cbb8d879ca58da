/*
 * Constraint enums and contracts: a settings contract with limits, a mode and an enabled switch,
 * an integer offset contract, and a generic source that adds a bag of items to the settings.
 */
namespace App.Constraints
{
    /// <summary>
    /// The four members take implicit values 0 to 3, and an unset field holds Value0.
    /// </summary>
    public enum ConstraintKind
    {
        Value0,
        Value1,
        Value2,
        Value3
    }

    public enum ConstraintMode
    {
        Value0,
        Value1
    }

    public enum ConstraintTarget
    {
        Value0,
        Value1
    }

    /// <summary>
    /// Eleven members, numbered 0 to 10 in declaration order.
    /// </summary>
    public enum ConstraintSpan
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4,
        Value5,
        Value6,
        Value7,
        Value8,
        Value9,
        Value10
    }

    public interface IConstraintSettings : Core.IProperties, Core.IDescribable
    {
        Label2 Limits
        {
            get;
            set;
        }
        ConstraintMode Mode
        {
            get;
            set;
        }
        bool IsEnabled
        {
            get;
            set;
        }
    }

    public interface IConstraintOffset : Core.IProperties, Core.IDescribable
    {
        int Offset
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Fourteen members, numbered 0 to 13.
    /// </summary>
    public enum ConstraintLabel
    {
        Value0,
        Value1,
        Value2,
        Value3,
        Value4,
        Value5,
        Value6,
        Value7,
        Value8,
        Value9,
        Value10,
        Value11,
        Value12,
        Value13
    }

    /// <summary>
    /// TItem must implement Core.IProperties, and every source is also an IConstraintSettings, so
    /// it can be passed wherever the settings alone are expected.
    /// </summary>
    public interface IConstraintSource<TItem> : Core.IProperties, Core.IDescribable, IConstraintSettings where TItem : Core.IProperties
    {
        Core.Bag<TItem> Source
        {
            get;
            set;
        }
    }


}
