// The order records' contract, the info they hold, their side and status, and the marker of a
// hidden value.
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

namespace OrderStates
{
    public enum OrderSide { None }

    public enum OrderStatus { None }
}
