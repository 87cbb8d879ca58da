namespace Configuration {using Autodesk.Revit.DB;using System.Collections;using System.Collections.Generic;using System;using System.Linq;public class IndexedOption: SettingBase,IEntity{public virtual int Index{get{return _index;}set{_index=value;}}private int _index=-1;public IndexedOption()
{}}
}
