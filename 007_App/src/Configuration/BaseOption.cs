namespace Configuration {using Autodesk.Revit.DB;using System.Collections;using System.Collections.Generic;using System;using System.Linq;public class BaseOption: SettingBase,IEntity{public BaseOption()
{}}
}
