// The stored fields of the rule sets, which their properties read.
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
