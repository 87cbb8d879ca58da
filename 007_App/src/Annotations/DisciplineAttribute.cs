/*
 * Attribute holding the discipline strings given to its params constructor, exposed read-only.
 */
namespace Annotations {using System;

public class DisciplineAttribute: Attribute,IBounded,IEntity{public virtual string[]Disciplines{get{return _disciplines;}}readonly string[]_disciplines;public DisciplineAttribute(params string[]disciplines)	=>_disciplines=disciplines;}
}
