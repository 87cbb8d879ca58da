using ModelBases;
namespace Values {public class TextValue: ModelBase{public virtual string Text{get{return _text;}set{_text=value;}}private string _text=string.Empty;public TextValue()
:base()
{}}
}
