// The contracts the value records (App/Values/Converted_DataModel.cs) implement, the rule a rule
// set holds and its selection mode, and the marker on a price. Nothing reads a member of them.
using System;

namespace App.Values
{
    public interface IValueHolder { }

    public interface IScoreValue { }

    public interface ILimitValue { }

    public interface IOffsetValue { }

    public interface IThresholdValue { }

    public interface IDelayValue { }

    public interface ITimeoutValue { }

    public interface IPriceValue { }

    public interface IRule { }

    public enum SelectionMode { Default }
}

namespace App.Descriptors
{
    /// <summary>Marks a price value.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PriceDescriptorAttribute : Attribute { }
}
