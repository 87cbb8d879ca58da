/*
 * Element filter item with an expression string, which starts from a string-table entry, and a
 * keyword set that starts empty and ignores duplicates.
 */
namespace Filters {using System;
using System.Collections.Generic;
using Records2;

public class TagFilter: ModelBase,NameCollection,ElementFilterItem,IEntity{public virtual string Expression{get{return _expression;}set{_expression=value;}}private string _expression=App.Resources.StringTable.TextEntry10();public virtual HashSet<string>Keywords{get{return _keywords;}set{_keywords=value;}}private HashSet<string>_keywords=new HashSet<string>();}
}
