using System;

namespace Geometry.Metadata
{
    /// <summary>Exponents: Depth 1, all others 0.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DepthAttribute : DescriptorBase
    {
        public override int Depth => 1;
        public override string Text => nameof(DepthAttribute);
    }

    /// <summary>A ratio in percent: every exponent 0.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PercentAttribute : DescriptorBase
    {
        public override string Text => nameof(PercentAttribute);
    }
}
