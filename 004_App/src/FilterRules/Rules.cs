using System.Collections.Generic;

namespace FilterRules
{
    /// <summary>Marker of a rule of element filter criteria.</summary>
    public interface IRule { }

    /// <summary>The rule every element meets.</summary>
    public class MatchAllRule : IRule { }

    /// <summary>The rule met by the elements of the listed ids (host category ids).</summary>
    public class ElementIdRule : IRule
    {
        public virtual HashSet<long> Ids { get; set; } = new HashSet<long>();
    }
}
