/*
 * A mutable EntityBase of six doubles (minimum, maximum, mean, deviation, spread and offset), each
 * starting at zero; nothing here computes them or relates one to another.
 */
using App.Contracts3;

namespace Geometry2
{
    public class Statistics : EntityBase
    {
        public virtual double Minimum { get; set; } = 0d;
        public virtual double Maximum { get; set; } = 0d;
        public virtual double Mean { get; set; } = 0d;
        public virtual double Deviation { get; set; } = 0d;
        public virtual double Spread { get; set; } = 0d;
        public virtual double Offset { get; set; } = 0d;

        public Statistics()
        {
        }
    }
}
