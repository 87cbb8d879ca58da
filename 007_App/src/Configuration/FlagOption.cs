namespace Configuration {using Autodesk.Revit.DB;using System.Collections;using System.Collections.Generic;using System;using System.Linq;public class FlagOption: SettingBase,IEntity{public virtual string Label{get{return _label;}set{_label=value;}}public virtual bool IsActive{get{return _isActive;}set{_isActive=value;}}private string _label=App.Resources.StringTable.TextEntry10();private bool _isActive=true;public FlagOption()
{}}
}
