using ModelBases;
namespace Tagging {using System;using System.Linq;using Values;public class Tag: IConfigurable,IEntity,IBounded{public virtual int Id{get{return _id;}}public virtual string Text{get{return _text;}}private readonly int _id=-1;private readonly string _text=Resources.StringTable.TextEntry10();public Tag(int id,	string text="")
:base()	{_id=id;_text=text;}}
}
