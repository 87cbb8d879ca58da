/*
 * Describes one named filter group: a key, a label, an optional summary, a list of margins, an
 * export mode, and the filter criteria. The constructor fills in starting values, so a new group
 * already has a filter with one rule and an empty margin list. Key and Label both start from the
 * same string-table call, so their initial values are equal.
 */
using Core;
using System.Collections.Generic;
using System.Diagnostics;
namespace RuleSets
{
    public partial class FilterGroup : App.Owners.IOwnerSingle, App.Owners.IOwnerName, IDescribable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string key;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string label;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string summary;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Lookups.FilterCriteria filter;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Options.ExportFormat mode;

        public virtual string Key
        {
            get { return key; }
            set { key = value; }
        }

        public virtual string Label
        {
            get { return label; }
            set { label = value; }
        }

        public virtual string Summary
        {
            get { return summary; }
            set { summary = value; }
        }

        /// <summary>
        /// Margins starts as an empty list, not null. A setter can still replace it with null.
        /// </summary>
        public virtual List<Margin> Margins
        {
            get { return margins; }
            set { margins = value; }
        }

        public virtual App.Lookups.FilterCriteria Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        public virtual Options.ExportFormat Mode
        {
            get { return mode; }
            set { mode = value; }
        }


        public FilterGroup()
        {
            // Text9 is called once for each property, so Key and Label each receive the value that
            // one call returns.
            Key = App.Strings.StringTable.Text9();
            Label = App.Strings.StringTable.Text9();
            Summary = null;
            Margins = new List<Margin>();
            // Mode starts at Value0, and Summary is the only text left null.
            Mode = Options.ExportFormat.Value0;

            // The default filter is a ModelOptions assigned through a FilterCriteria property, so
            // ModelOptions must be a FilterCriteria. Its rule list holds a single FlagRule. Each
            // FilterGroup builds its own instance, so changing one group's rules does not affect
            // another group.
            Filter = new App.Lookups.ModelOptions()
            {
                Rules = new List<FilterRules.IFilterCondition>()
                {
                    new FilterRules.FlagRule()
                }
            };
        }
    }
}
