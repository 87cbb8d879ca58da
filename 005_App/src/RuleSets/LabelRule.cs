/*
 * Defines one labeling rule: a title and description, an optional prefix and suffix, and a pair of
 * filter criteria, one to include elements and one to exclude them. The constructor builds both
 * filters fresh for each instance, each from a FlagRule plus an IdSetFilter with fixed ids. Only
 * the exclude filter is given a Context.
 */
using Core;
using System.Collections.Generic;
using System.Diagnostics;
namespace RuleSets
{
    public partial class LabelRule : App.Owners.IOwnerPair, App.Owners.IOwnerName, IDescribable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string title;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description;

        /// <summary>
        /// Prefix and Suffix start null, so code that joins them into text must handle null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string prefix;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string suffix;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Lookups.FilterCriteria includeFilter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Lookups.FilterCriteria excludeFilter;

        public virtual string Title
        {
            get { return title; }
            set { title = value; }
        }

        public virtual string Description
        {
            get { return description; }
            set { description = value; }
        }

        public virtual string Prefix
        {
            get { return prefix; }
            set { prefix = value; }
        }

        public virtual string Suffix
        {
            get { return suffix; }
            set { suffix = value; }
        }

        public virtual App.Lookups.FilterCriteria IncludeFilter
        {
            get { return includeFilter; }
            set { includeFilter = value; }
        }

        public virtual App.Lookups.FilterCriteria ExcludeFilter
        {
            get { return excludeFilter; }
            set { excludeFilter = value; }
        }

        public LabelRule()
        {
            // Title and Description both start from the same string-table call, so their initial
            // values are equal.
            Title = App.Strings.StringTable.Text9();
            Description = App.Strings.StringTable.Text9();
            Prefix = null;
            Suffix = null;
            // The include filter's rules are a FlagRule and an IdSetFilter holding the single id
            // -2008044. Its Context is not assigned here, so it keeps whatever default
            // ModelOptions gives it.
            IncludeFilter = new App.Lookups.ModelOptions()
            {
                Rules = new List<FilterRules.IFilterCondition>()
                {
                    new FilterRules.FlagRule(),
                    new FilterRules.IdSetFilter()
                    {
                         Ids = new HashSet<long>() {  -2008044 }
                    }
                }
            };
            // The exclude filter differs from the include filter in two ways: it sets Context to a
            // new BasicFilter, and its id set holds two ids, -2000011 and -2000032. Because the
            // ids sit in a HashSet, adding an id that is already present has no effect.
            ExcludeFilter = new App.Lookups.ModelOptions()
            {
                Context = new App.Lookups.BasicFilter(),
                Rules = new List<FilterRules.IFilterCondition>()
                {
                    new FilterRules.FlagRule(),
                    new FilterRules.IdSetFilter()
                    {
                         Ids = new HashSet<long>() {-2000011 , -2000032}
                    }
                }
            };
        }
    }
}
