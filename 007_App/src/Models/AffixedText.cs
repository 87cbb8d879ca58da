/*
 * Text value wrapped by optional prefix and suffix strings; the text starts as a new TextValue,
 * and both affixes start null.
 */
namespace Models {using System;
using Values;

public class AffixedText: ModelBase{public virtual Values.TextValue Text{get{return _text;}set{_text=value;}}private Values.TextValue _text=new Values.TextValue();public virtual string Prefix{get{return _prefix;}set{_prefix=value;}}private string _prefix;public virtual string Suffix{get{return _suffix;}set{_suffix=value;}}private string _suffix;}
}
