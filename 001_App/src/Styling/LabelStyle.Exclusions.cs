using System.Collections.Generic;

namespace Styling
{
    /// <summary>
    /// Members GraphBuilding.BondOps reads from a chart's primary series when it prepares a graph
    /// profile: the entity property to test and the values that leave an entity out.
    /// </summary>
    public partial class LabelStyle
    {
        public virtual string PropertyName { get; set; }
        public virtual List<object> ExcludedValues { get; set; } = new List<object>();
    }
}
