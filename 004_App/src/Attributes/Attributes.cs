/*
 * Two attribute types that only hold their constructor arguments: a code string, or the discipline
 * strings passed as params, whose array is stored as given rather than copied.
 */
using System;

namespace Attributes
{
    public class DisciplineAttribute : Attribute, IIndexed, IIdentified
    {
        public virtual string[] Disciplines { get; }
    
        public DisciplineAttribute(params string[] disciplines)
        {
            Disciplines = disciplines;
        }
    }
    
    public class CodeAttribute : Attribute, IIndexed, IIdentified
    {
        public virtual string Code { get; }

        public CodeAttribute(string code)
        {
            Code = code;
        }
    }
}
