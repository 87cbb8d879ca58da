/*
 * Describes a named filter group with two display texts, an optional code, a list of numeric
 * ranges, one criteria object and an alignment mode, all given defaults in the constructor.
 */
using System;
using System.Collections.Generic;
using App.Resources;
using x11e40a10c50fdcfe;
using ElementCriteria;
using FilterRules;

namespace Filters
{
    public class FilterGroup : 
      FilterContracts.IFilterGroup,
      FilterContracts.INamed,
      ModelBases.IIdentified
    {
        public virtual string Label { get; set; }

        public virtual string Tooltip { get; set; }

        public virtual string Code { get; set; }

        public virtual List<Range> Members { get; set; }

        public virtual ElementCriteria.IFilterCriteria Rule { get; set; }

        public virtual Alignment Mode { get; set; }

        public FilterGroup()
        {
            this.Label = StringResources.Default();
            this.Tooltip = StringResources.Default();
            this.Code = (string) null;
            this.Members = new List<Range>();
            // Each new group gets its own criteria object holding a single MatchAllRule. Its rule
            // list therefore starts non-empty, and editing it doesn't affect other groups.
            this.Rule = (IFilterCriteria) new FilterCriteria()
            {
                Rules = new List<IRule>() { (IRule) new MatchAllRule() }
            };
            this.Mode = Alignment.Default;
        }
    }
}
