/*
 * Content model combining a header text, a placement level source, a display style and a caption,
 * and usable as an element filter item.
 */
using ModelBases;
namespace Models {using Values;
using Records2;

/// <summary>
/// Header starts as a fresh TextValue and Caption as empty; Layout and Style keep their type's
/// default until set.
/// </summary>
public class ContentModel: ModelBase,IContentModel,ElementFilterItem,IEntity{public virtual TextValue Header{get{return _header;}set{_header=value;}}private TextValue _header=new TextValue();public virtual PlacementLevelSource Layout{get{return _layout;}set{_layout=value;}}private PlacementLevelSource _layout;public virtual DisplayStyle Style{get{return _style;}set{_style=value;}}private DisplayStyle _style;public virtual string Caption{get{return _caption;}set{_caption=value;}}private string _caption=string.Empty;}
}
