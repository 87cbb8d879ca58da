// The contracts of PriceDetail and PriceSnapshot and the markers on their values. Nothing reads a
// member of them.
using System;

namespace PriceMetrics
{
    public interface IPriceDetail { }

    public interface IPriceSnapshot { }
}

namespace App.Descriptors
{
    /// <summary>Marks a value of a snapshot.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MetricAttribute : Attribute { }

    /// <summary>Marks a main value of a snapshot.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryMetricAttribute : Attribute { }
}
