// The stored rule list of ModelOptions, and the annotation of IAnnotated, which ModelOptions holds
// as its Provider.
using System.Collections.Generic;
using FilterRules;

namespace App.Lookups
{
    public partial class ModelOptions
    {
        private List<IFilterCondition> rules;

        global::Items.FilterRule Annotations2.IAnnotated.Annotation { get => Provider; set => Provider = value; }
    }
}
