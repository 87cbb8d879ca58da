// Written from their callers (Measurements/7-j.DA.cs, 7-j.Sh.cs): the marker on a measured value and
// the contract of a filterable record (no member is read). The files import x1fdc9f931fe6afce, of
// which they use only this contract.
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
