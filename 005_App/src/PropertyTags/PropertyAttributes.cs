// The tags that 005's records put on their properties for tables and property views ([Exposed],
// [Hidden], [ReadOnly], [Key], ...). The callers only attach them; none carries data.
using System;

namespace PropertyTags
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class ExposedAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class HiddenAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class ReadOnlyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class RangeAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class FormatAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class IndexAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class KeyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class DurationAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class RateStepAttributeA : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class RateStepAttributeC : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class RateStepAttributeD : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class RateStepAttributeE : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class SerializedAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class Monitored : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class Parent : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class Input : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class Child : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class Display : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class Bindable : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class Order : Attribute { }
}
