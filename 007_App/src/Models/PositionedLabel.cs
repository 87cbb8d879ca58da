/*
 * Label model pairing a text value with a Caption position and name and unit strings.
 */
using ShapeModels;
namespace Models {using Values;
/// <summary>
/// Position starts at the origin (0, 0, 0) and the label as a new TextValue; name and unit start
/// null.
/// </summary>
public class PositionedLabel: ModelBase{public virtual TextValue Label{get{return _label;}set{_label=value;}}private TextValue _label=new TextValue();public virtual Caption Position{get{return _position;}set{_position=value;}}private Caption _position=new Caption()
{X=0.0,Y=0.0,Z=0.0};public virtual string Name{get{return _name;}set{_name=value;}}private string _name;public virtual string Unit{get{return _unit;}set{_unit=value;}}private string _unit;}
}
