/*
 * Defines one view rule: a caption, notes, a theme kind, an optional category and label, two
 * optional string lists, and a primary and a secondary filter. The constructor sets text from the
 * string table, leaves the optional values null, and builds two new ModelOptions filters for each
 * instance. Each filter combines a FlagRule with an IdSetFilter of fixed ids. Only the secondary
 * filter is given a Context.
 */
using Core;
using System.Collections.Generic;
using System.Diagnostics;
namespace RuleSets
{
    public partial class ViewRule : App.Owners.IOwnerPair, App.Owners.IOwnerName, IDescribable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string caption;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string notes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Modes.ThemeMode kind;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string category;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string label;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Lookups.FilterCriteria primaryFilter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Lookups.FilterCriteria secondaryFilter;

        public virtual string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public virtual string Notes
        {
            get { return notes; }
            set { notes = value; }
        }

        public virtual Modes.ThemeMode Kind
        {
            get { return kind; }
            set { kind = value; }
        }

        public virtual string Category
        {
            get { return category; }
            set { category = value; }
        }

        public virtual string Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// Tags and Aliases start null, not empty, so code must check for null before it enumerates
        /// them or adds to them.
        /// </summary>
        public virtual List<string> Tags
        {
            get { return tags; }
            set { tags = value; }
        }

        public virtual List<string> Aliases
        {
            get { return aliases; }
            set { aliases = value; }
        }

        public virtual App.Lookups.FilterCriteria PrimaryFilter
        {
            get { return primaryFilter; }
            set { primaryFilter = value; }
        }

        public virtual App.Lookups.FilterCriteria SecondaryFilter
        {
            get { return secondaryFilter; }
            set { secondaryFilter = value; }
        }

        public ViewRule()
        {
            // Caption and Notes both start from the same string-table call, so their initial
            // values are equal.
            Caption = App.Strings.StringTable.Text9();
            Notes = App.Strings.StringTable.Text9();
            // Kind starts at Value1. Category and Label start null, so a new rule has neither
            // until they are assigned.
            Kind = Modes.ThemeMode.Value1;
            Category = null;
            Label = null;
            Tags = null;
            Aliases = null;
            // The primary filter holds a FlagRule and an IdSetFilter containing the single id
            // -2008000. Its Context is not assigned here.
            PrimaryFilter = new App.Lookups.ModelOptions()
            {
                Rules = new List<FilterRules.IFilterCondition>()
                {
                    new FilterRules.FlagRule(),
                    new FilterRules.IdSetFilter()
                    {
                         Ids = new HashSet<long>() {  -2008000 }
                    }
                }
            };
            // The secondary filter sets Context to a new BasicFilter, and its id set holds
            // -2000011 and -2000032, the same two ids that LabelRule uses for its exclude filter.
            // Every ViewRule gets its own filter, rule and set instances, so editing one rule's
            // ids does not change any other rule.
            SecondaryFilter = new App.Lookups.ModelOptions()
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
