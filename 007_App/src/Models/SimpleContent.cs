/*
 * Content model with a title text, a placement level source and a display style, also usable as an
 * element filter item.
 */
namespace Models {using System;using System.Collections.Generic;using System.Linq;using Values;
/// <summary>
/// Title starts as a new TextValue; Layout and Style keep their default until assigned.
/// </summary>
public class SimpleContent: ModelBase,IContentModel,ElementFilterItem,IEntity{public virtual Values.TextValue Title{get{return _title;}set{_title=value;}}private Values.TextValue _title=new Values.TextValue();public virtual PlacementLevelSource Layout{get{return _layout;}set{_layout=value;}}private PlacementLevelSource _layout;public virtual DisplayStyle Style{get{return _style;}set{_style=value;}}private DisplayStyle _style;}
}
