/*
 * A Node with an initially empty list of target records, a Condition that is null until set, and a
 * threshold and cooldown that both start at 0.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Model
{
    public class Trigger : Node
    {
        public virtual List<TagRecordCache> Targets { get; set; } = new List<TagRecordCache>();
        public virtual Condition Condition { get; set; } = default!;
        public virtual double Threshold { get; set; } = 0;
        public virtual double Cooldown { get; set; } = 0;
    }
}
