using System.Collections.Generic;
using x0656fa0a0eba7c1b;

namespace ModelBases
{
    /// <summary>Marker of a record with an identity.</summary>
    public interface IIdentified { }

    /// <summary>Marker of a record whose properties carry item attributes.</summary>
    public interface IIndexed { }

    /// <summary>Marker of a record that can be attached to a host as a component.</summary>
    public interface IDescribed { }

    /// <summary>A record that holds attached components.</summary>
    public interface ComponentHost
    {
        ComponentList AttachedComponents { get; }
    }

    /// <summary>
    /// Base of the part's data records: the common labels (name, label, title, caption), which a record overrides under the name
    /// it uses, a tolerance, the components attached to the record when it is a host, and the
    /// properties, id, tags and upgrade state that a converted record copies.
    /// </summary>
    public class ModelBase
    {
        public virtual string Name { get; set; }
        public virtual string Label { get; set; }
        public virtual string Title { get; set; }
        public virtual string Caption { get; set; }
        public virtual double Tolerance { get; set; }
        public virtual ComponentList AttachedComponents { get; } = new ComponentList();
        public virtual Dictionary<string, object> ExtendedProperties { get; set; } = new Dictionary<string, object>();
        public virtual System.Guid Id { get; set; } = System.Guid.NewGuid();
        public virtual HashSet<string> Tags { get; set; } = new HashSet<string>();
        public virtual UpgradeManager UpgradeManager { get; set; } = new UpgradeManager();
    }

    /// <summary>The upgrade state of a record; the copy constructor copies its entries.</summary>
    public class UpgradeManager : Dictionary<string, object>
    {
        public UpgradeManager() { }

        public UpgradeManager(UpgradeManager other) : base(other ?? new UpgradeManager()) { }
    }
}
