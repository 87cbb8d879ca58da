using System;

namespace AttributeBases
{
    /// <summary>
    /// Base of the descriptor classes. The descriptors are applied as attributes on the records'
    /// properties, so the base is an attribute.
    /// </summary>
    public abstract class Id : Attribute { }

    /// <summary>Base of the typed measures.</summary>
    public abstract class MeasureBase { }
}
