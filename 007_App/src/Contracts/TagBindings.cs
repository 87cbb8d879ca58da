using System.Collections.Generic;

namespace Contracts
{
    /// <summary>A group of tag bindings.</summary>
    public class FilterGroup
    {
        public virtual BindingSchema Schema { get; set; } = new BindingSchema();
    }

    /// <summary>The tag bindings of a group.</summary>
    public class BindingSchema
    {
        public virtual List<IdRecord> Bindings { get; set; } = new List<IdRecord>();
    }

    /// <summary>A tag binding: the tag type (a DiagnosticInfo item carries its id) and the parameter it shows.</summary>
    public class IdRecord
    {
        public virtual List<object> Items { get; set; } = new List<object>();
        public virtual Model.ParamKind Kind { get; set; }
        public virtual LinkingRule LinkingRule { get; set; } = new LinkingRule();
        public virtual object ThermalProperty { get; set; }
    }

    /// <summary>How a binding links its parameters.</summary>
    public class LinkingRule
    {
        public virtual bool AllParametersSpecified { get; set; }
    }
}
