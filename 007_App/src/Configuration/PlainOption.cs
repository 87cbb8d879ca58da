/*
 * Setting with no members of its own beyond SettingBase.
 */
namespace Configuration {using Autodesk.Revit.DB;

public class PlainOption: SettingBase,IEntity{public PlainOption()
{}}
}
