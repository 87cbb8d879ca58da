/*
 * Element filter item with a name pattern, which starts from a string-table entry, and a set of
 * excluded names, which starts empty.
 */
namespace Filters {using Records2;
using System.Collections.Generic;

public class NameFilter: ModelBase,NameCollection,ElementFilterItem,IEntity{public virtual string Pattern{get{return _pattern;}set{_pattern=value;}}private string _pattern=App.Resources.StringTable.TextEntry10();public virtual HashSet<string>Exclusions{get{return _exclusions;}set{_exclusions=value;}}private HashSet<string>_exclusions=new HashSet<string>();}
}
