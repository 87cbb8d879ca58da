namespace Configuration {using Autodesk.Revit.DB;using System.Collections;using System.Collections.Generic;using System;using System.Linq;public class DescribedOption: SettingBase,IEntity{public virtual string Description{get{return _description;}set{_description=value;}}public virtual bool IsReadOnly{get{return _isReadOnly;}set{_isReadOnly=value;}}private string _description=App.Resources.StringTable.TextEntry10();private bool _isReadOnly=true;public DescribedOption()
{}}
}
