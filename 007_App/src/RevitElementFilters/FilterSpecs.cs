using System;
using System.Collections.Generic;
using System.Data;

namespace RevitElementFilters
{
    /// <summary>A specification of the elements to collect; ToElementFilter turns it into a host filter.</summary>
    public abstract class FilterSpec { }

    public class CategoryIdsFilterSpec : FilterSpec { public virtual List<int> CategoryIds { get; set; } }

    public class CategoryNamesFilterSpec : FilterSpec { public virtual List<string> CategoryNames { get; set; } }

    public class ExclusionIdsFilterSpec : FilterSpec { public virtual List<int> ExcludedIds { get; set; } }

    public class ElementIdSetFilterSpec : FilterSpec { public virtual List<int> ElementIds { get; set; } }

    public class ElementTypeFilterSpec : FilterSpec
    {
        public virtual bool IncludeTypes { get; set; }
        public virtual bool IncludeInstances { get; set; } = true;
    }

    /// <summary>The elements selected in the host's UI, with the members of selected groups and assemblies when asked.</summary>
    public class SelectionFilterSpec : FilterSpec { public virtual bool ExpandGroupsAndAssemblies { get; set; } }

    public class ClassFilterSpec : FilterSpec { public virtual List<Type> Classes { get; set; } }

    public class WorksetNamesFilterSpec : FilterSpec { public virtual List<string> WorksetNames { get; set; } }

    public class WorksetIdsFilterSpec : FilterSpec { public virtual List<int> WorksetIds { get; set; } }

    public class VisibleInViewFilterSpec : FilterSpec { public virtual List<int> ViewIds { get; set; } }

    /// <summary>A named list of rows for a table export.</summary>
    public class RowSource<T>
    {
        public virtual string Name { get; set; }
        /// <summary>The rows; the table takes its columns from the runtime element type of this collection.</summary>
        public virtual IEnumerable<T> Items { get; set; } = new List<T>();
    }

    /// <summary>Base of the rows of a table export; its readable properties become the columns.</summary>
    public class RowItem { }

    /// <summary>A table export: the table and its name.</summary>
    public class TableExportResult
    {
        public virtual string Name { get; set; }
        public virtual DataTable Table { get; set; }
    }

    /// <summary>Which documents a collection covers: the host document and links.</summary>
    public abstract class LinkSelection { }

    /// <summary>The host document only.</summary>
    public class NoLinkSelection : LinkSelection { }

    /// <summary>Chosen link instances, with or without the host document.</summary>
    public class LinkSelectionResult : LinkSelection
    {
        public virtual bool IncludesHostDocument { get; set; }
        public virtual HashSet<int> LinkInstanceIds { get; set; } = new HashSet<int>();
    }
}
