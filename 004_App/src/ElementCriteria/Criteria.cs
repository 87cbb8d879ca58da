using System.Collections.Generic;
using FilterRules;

namespace ElementCriteria
{
    /// <summary>Marker of element filter criteria.</summary>
    public interface IFilterCriteria { }

    /// <summary>Criteria made of rules, with a category matcher when one is set.</summary>
    public class FilterCriteria : IFilterCriteria
    {
        public virtual List<IRule> Rules { get; set; } = new List<IRule>();
        public virtual CategoryMatcher Matcher { get; set; }
    }

    /// <summary>Marks criteria that also match elements by their category.</summary>
    public class CategoryMatcher { }
}
