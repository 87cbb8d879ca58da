/*
 * Item source built from any sequence of descriptors, which is copied once into a list and wrapped
 * read-only.
 */
namespace Records2 {using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// ToList takes a snapshot, so later changes to the source do not show up; writes through the
/// wrapper throw NotSupportedException.
/// </summary>
public class ReadOnlyItemCollection: ModelBase,IItemSource,IConfigurable,IEntity,IBounded{public virtual IList<ItemDescriptor>ReadOnlyItems{get{return _readOnlyItems;}}readonly IList<ItemDescriptor>_readOnlyItems;public ReadOnlyItemCollection(IEnumerable<ItemDescriptor>items)	=>_readOnlyItems=new System.Collections.ObjectModel.ReadOnlyCollection<ItemDescriptor>(items.ToList());}
}
