/*
 * A Node that adds a Config, null until set, plus rate and spread values that both start at 0.
 */
using System.Xml.Serialization;

namespace Model
{
    public class Emitter : Node
    {
        public virtual Config Config { get; set; } = default!;
        public virtual double Rate { get; set; } = 0;
        public virtual double Spread { get; set; } = 0;
    }
}
