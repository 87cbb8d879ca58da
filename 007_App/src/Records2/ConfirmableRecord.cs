using ModelBases;
namespace Records2 {using System;using System.Collections;using System.Collections.Generic;using System.Linq;public class ConfirmableRecord: RecordBase,IEntity{public virtual string Label{get{return _label;}set{_label=value;}}public virtual bool?IsConfirmed{get{return _isConfirmed;}set{_isConfirmed=value;}}private string _label=Resources.StringTable.TextEntry10();private bool?_isConfirmed;}
}
