using System;

namespace MemberDescriptors
{
    /// <summary>Where a described value comes from.</summary>
    public enum ValueKind
    {
        Input
    }

    /// <summary>A description of a property or a parameter and, when read, its value.</summary>
    public class MemberDescriptor
    {
        public string Name { get; set; }
        public Type Type { get; set; }
        public ValueKind Kind { get; set; }
        public string Description { get; set; }
        public bool IsRequired { get; set; }
        public bool IsReadOnly { get; set; }
        public bool HasValue { get; set; }
        public object Value { get; set; }
    }
}
