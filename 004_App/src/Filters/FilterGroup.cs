using System;
using System.Collections.Generic;
using App.Resources;
using x11e40a10c50fdcfe;
using xb6ab6d530b7b7e21;
using xbd1787a6f6c75b32;

namespace Filters
{
    public class FilterGroup : 
      xe6ae233bcc1f0484.IFilterGroup,
      xe6ae233bcc1f0484.INamed,
      x6a2cd1f8a574f009.IIdentified
    {
        public virtual string Label { get; set; }

        public virtual string Tooltip { get; set; }

        public virtual string Code { get; set; }

        public virtual List<Range> Members { get; set; }

        public virtual xb6ab6d530b7b7e21.IFilterCriteria Rule { get; set; }

        public virtual Alignment Mode { get; set; }

        /// <summary>
        /// Members starts as an empty list, never null, so it can be iterated at once.
        /// </summary>
        public FilterGroup()
        {
            this.Label = StringResources.Default();
            this.Tooltip = StringResources.Default();
            this.Code = (string) null;
            this.Members = new List<Range>();
            // The default rule holds only a match-all rule; Code stays null.
            this.Rule = (IFilterCriteria) new FilterCriteria()
            {
                Rules = new List<IRule>() { (IRule) new MatchAllRule() }
            };
            // Mode starts at Alignment.Default.
            this.Mode = Alignment.Default;
        }
    }
}
