/*
 * Bundles a query context, a list of filter conditions and a provider rule; the constructor starts
 * them as a SimpleFilter, an empty list and null.
 */
using System.Collections.Generic;
using Annotations2;
using Core;
using FilterRules;
using Items;

namespace App.Lookups
{
    public partial class ModelOptions : FilterCriteria, IAnnotated, IDescribable
    {
        public virtual QueryContext Context { get; set; }
       
        public virtual List<IFilterCondition> Rules
        {
            get => rules;
            set => rules = value;
        }

        public virtual FilterRule Provider { get; set; }

        /// <summary>
        /// The property setters are virtual, so any derived override runs during this constructor.
        /// </summary>
        public ModelOptions()
        {
            Context = new SimpleFilter();
            Rules = new List<IFilterCondition>();
            Provider = null;
        }
    }
}
