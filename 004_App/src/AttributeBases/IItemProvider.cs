using System;

namespace AttributeBases
{
    /// <summary>
    /// Base of the item kinds. The kinds are applied as attributes on the records' properties, so
    /// the base is an attribute.
    /// </summary>
    public abstract class IItemProvider : Attribute { }
}
