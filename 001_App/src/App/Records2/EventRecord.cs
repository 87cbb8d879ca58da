/*
 * Holds one named, timestamped record whose name and description both start from the same
 * string-table text, whose kind starts as Condition.acp and whose timestamp starts at the UTC time
 * of creation.
 */
using App.Trees;

namespace App.Records2 {
    public partial class EventRecord : IStamped, App.Contracts3.IRecord {
        public virtual string Name { get; set; } = Resources.StringTable.Text010();

        public virtual Condition Kind { get; set; } = Condition.acp;

        public virtual System.DateTime Timestamp { get; set; } = System.DateTime.UtcNow;

        public virtual string Description { get; set; } = Resources.StringTable.Text010();
    }
}
