/*
 * Wraps a Units list that starts null, not empty, so it must be assigned before it is enumerated
 * or added to.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Model
{
    public class Group2 : IEntity
    {
        public virtual List<Unit> Units { get; set; } = default!;

    }
}
