namespace Configuration {using Autodesk.Revit.DB;using System.Collections;using System.Collections.Generic;using System;using System.Linq;public class TargetOption: SettingBase,IEntity{public virtual TargetDefinition Target{get{return _target;}set{_target=value;}}private TargetDefinition _target;public TargetOption()
{}}
}
