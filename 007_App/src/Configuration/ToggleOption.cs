namespace Configuration {using Autodesk.Revit.DB;using System.Collections;using System.Collections.Generic;using System;using System.Linq;public class ToggleOption: SettingBase,IEntity{public virtual string Name{get{return _name;}set{_name=value;}}public virtual bool Enabled{get{return _enabled;}set{_enabled=value;}}private string _name=App.Resources.StringTable.TextEntry10();private bool _enabled=true;public ToggleOption()
{}}
}
