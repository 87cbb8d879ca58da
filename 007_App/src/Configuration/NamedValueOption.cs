namespace Configuration {using Autodesk.Revit.DB;using System.Collections;using System.Collections.Generic;using System;using System.Linq;public class NamedValueOption: SettingBase,IEntity{public virtual string Key{get{return _key;}set{_key=value;}}public virtual string Value{get{return _value;}set{_value=value;}}public virtual bool IsVisible{get{return _isVisible;}set{_isVisible=value;}}private string _key=App.Resources.StringTable.TextEntry10();private string _value=App.Resources.StringTable.TextEntry10();private bool _isVisible=true;public NamedValueOption()
{}}
}
