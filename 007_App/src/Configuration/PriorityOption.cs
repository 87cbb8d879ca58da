namespace Configuration {using Autodesk.Revit.DB;using System.Collections;using System.Collections.Generic;using System;using System.Linq;public class PriorityOption: SettingBase,IEntity{public virtual int Priority{get{return _priority;}set{_priority=value;}}private int _priority=-1;public PriorityOption()
{}}
}
