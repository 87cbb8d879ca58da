/*
 * Setting with a single integer limit, which starts at -1.
 */
namespace Configuration {using Autodesk.Revit.DB;

public class LimitOption: SettingBase,IEntity{public virtual int Limit{get{return _limit;}set{_limit=value;}}private int _limit=-1;public LimitOption()
{}}
}
