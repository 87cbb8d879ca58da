/*
 * Pairs a Holding with a double Weight. Each instance gets its own new Holding, and Weight starts
 * at zero with no range check.
 */
using Annotations4;
using App.Core;
using App.Portfolio;
using App.Summary;

namespace Charting.Filters
{
    public class WeightedPoint : EntityBase, SummaryInput, IResettable, IValued
    {
        private Holding _center = new Holding();
        public virtual Holding Point { get => _center; set => _center = value; }
        private double weight;
        [IndexLabelTag]
        public virtual double Weight { get => weight; set => weight = value; }
    }
}
