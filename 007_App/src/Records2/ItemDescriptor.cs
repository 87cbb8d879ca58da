/*
 * Immutable descriptor of one item, whose name, value, category, kind and required flag are all
 * fixed by the constructor.
 */
namespace Records2 {using System;

/// <summary>
/// The name field initializer runs first, but the constructor always overwrites it, so passing null
/// gives a null Name.
/// </summary>
public class ItemDescriptor: IBounded,IEntity{public virtual string Name{get{return _name;}}public virtual object Value{get{return _value;}}public virtual string Category{get{return _category;}}public virtual string Kind{get{return _kind;}}public virtual bool IsRequired{get{return _isRequired;}}private readonly string _name=App.Resources.StringTable.TextEntry10();private readonly object _value;private readonly string _category;private readonly string _kind;private readonly bool _isRequired;public ItemDescriptor(string name,	object value,	string category,	string kind,	bool isRequired)
:base()	{_name=name;_value=value;_category=category;_kind=kind;_isRequired=isRequired;}}
}
