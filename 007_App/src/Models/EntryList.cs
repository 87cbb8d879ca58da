namespace Models {using Configuration;using System;using System.Collections.Generic;using System.Linq;using Records2;using Filters;using Tagging;public class EntryList: ModelBase{public virtual List<ElementFilterItem>Entries{get{return _entries;}set{_entries=value;}}private List<ElementFilterItem>_entries=new List<ElementFilterItem>();}
}
