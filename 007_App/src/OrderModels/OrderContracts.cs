// Written from their callers (OrderModels/*): the records' contract, the info they hold, their side and
// status (only the zero value None is named) and the marker of a hidden value. Which imported
// namespace holds which type is not in the source.
using System;

namespace OrderModels
{
    public interface IOrderHeader { }
}

namespace x11e40a10c50fdcfe
{
    public class OrderInfo { }

    /// <summary>Marks a value that is not shown.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class HiddenAttribute : Attribute { }
}

namespace x4f6a8398d2d33ff5
{
    public enum OrderSide { None }

    public enum OrderStatus { None }
}
