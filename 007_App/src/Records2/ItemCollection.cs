namespace Records2 {using System;using System.Collections;using System.Collections.Generic;using System.Linq;using Models;public class ItemCollection: ModelBase,IItemSource,IConfigurable,IEntity{public virtual IList<ItemDescriptor>Items{get{return _items;}set{_items=value;}}private IList<ItemDescriptor>_items=new List<ItemDescriptor>();}
}
