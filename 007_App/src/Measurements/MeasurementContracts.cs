// The marker on a measured value and the contract of a filterable record (x1fdc9f931fe6afce), as
// Measurements/FirstMeasurement.cs and SecondMeasurement.cs use them; nothing reads a member of them.
using System;

namespace App.Descriptors
{
    /// <summary>Marks a measured value shown in a record's details.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DetailDescriptorAttribute : Attribute { }
}

namespace x1fdc9f931fe6afce
{
    public interface IFilterable { }
}
