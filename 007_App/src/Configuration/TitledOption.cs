namespace Configuration {public class TitledOption: SettingBase,IEntity{public virtual string Title{get{return _title;}set{_title=value;}}private string _title=App.Resources.StringTable.TextEntry10();public TitledOption()
{}}
}
