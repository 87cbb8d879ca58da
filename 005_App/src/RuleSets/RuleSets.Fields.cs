// Missing members written from their callers: the stored fields of the rule sets, whose properties
// read them and which the first commit does not declare.
using System.Collections.Generic;

namespace RuleSets
{
    public partial class ViewRule
    {
        private List<string> tags;
        private List<string> aliases;
    }
}

namespace RuleSets
{
    public partial class FilterGroup { private List<Margin> margins; }
}

namespace RuleSets
{
    public partial class Margin
    {
        /// <summary>The size a margin applies up to (its horizontal value); the insulation rules order margins by it.</summary>
        public virtual double Scale => Horizontal;
    }
}
