/*
 * Container types that each expose one list, left null until assigned. ObjectCollection also
 * carries an IsSealed flag that starts true, and EmptyGroup adds nothing.
 */
using System.Collections.Generic;

namespace Containers
{
    public class RecordGroup : ContainerBase, IIdentified
    {
        public virtual List<IIdentified> Members { get; set; }
    }
    
    public class ObjectList : ContainerBase, IIdentified
    {
        public virtual List<object> Items { get; set; }
    }

    public class EmptyGroup : ContainerBase, IIdentified
    {
    }
    
    public class ObjectCollection : ContainerBase, IIdentified
    {
        public virtual List<object> Entries { get; set; }
        public virtual bool IsSealed { get; set; } = true;
    }
}
