/*
 * Setting that pairs a path string with a recursive flag; the path starts from a string-table
 * entry and recursion starts enabled.
 */
namespace Configuration {using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Electrical;

public class PathOption: SettingBase,IEntity{public virtual string Path{get{return _path;}set{_path=value;}}public virtual bool Recursive{get{return _recursive;}set{_recursive=value;}}private string _path=App.Resources.StringTable.TextEntry10();private bool _recursive=true;public PathOption()
{}}
}
