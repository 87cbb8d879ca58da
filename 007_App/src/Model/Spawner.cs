/*
 * A Node holding an initially empty pool of TagRecordCache entries, a Template that is null until
 * set, and an interval and jitter starting at 0.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Model
{
    public class Spawner : Node
    {
        public virtual List<TagRecordCache> Pool { get; set; } = new List<TagRecordCache>();
        public virtual Template Template { get; set; } = default!;
        public virtual double Interval { get; set; } = 0;
        public virtual double Jitter { get; set; } = 0;
    }
}
