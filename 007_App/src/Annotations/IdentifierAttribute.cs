namespace Annotations {using System;public class IdentifierAttribute: Attribute,IBounded,IEntity{public virtual string Identifier{get{return _identifier;}}private readonly string _identifier;public IdentifierAttribute(string identifier) => _identifier = identifier ;}
}
