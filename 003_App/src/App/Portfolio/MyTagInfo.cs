/*
 * Portfolio3 holds a mutable list of OscillatorSettings and can be built from a DataSeries by an
 * explicit cast. Holding pairs a rate with a list of candidate entries. HoldingSet keeps read-only
 * lists of holdings and weights and can be made from a single Holding.
 */
using System.Collections.Generic;
using System.Linq;

namespace App.Portfolio
{
    public class Portfolio3 : App.Core.EntityBase
    {
        public virtual List<OscillatorSettings> Holdings
        {
            get => _holdings;
            set => _holdings = value;
        }

        /// <summary>
        /// Requires series.Values to have at least as many elements as series.Points, and every
        /// point to be non-null; extra values are ignored. For example, a value of 10 with
        /// point.Rate 0.5 gives UpperBand 10 and LowerBand 5.
        /// </summary>
        public static explicit operator Portfolio3(DataSeries series)
        {
            if (series == null)
                return null;
            
            var holdings = new List<OscillatorSettings>();

            for (var i = 0; i < series.Points.Count; i++)
            {
                var point = series.Points[i];
                var value = series.Values[i];

                holdings.Add(new OscillatorSettings()
                {
                    Source = point,
                    UpperBand = value,
                    LowerBand = value * point.Rate
                });
            }

            // Properties and Tags are copied into new collections, so later additions to either
            // object's collections do not reach the other.
            return new Portfolio3()
            {
                Holdings = holdings,
                Properties = new Dictionary<string, object>(series.Properties),
                Name = series.Name,
                Tags = new HashSet<string>(series.Tags),
                Components =
                    new App.Core.ComponentCollection(series.Components)
            };
        }

        private List<OscillatorSettings> _holdings = new List<OscillatorSettings>();

        public Portfolio3()
        {
        }
    }

    public class Holding : App.Core.EntityBase, DynamicInputs.SummaryInput, App.Core.IResettable, App.Core.IValued
    {
        [Annotations4.RankIndexLabelRecord]
        public virtual double Rate
        {
            get => _rate;
            set => _rate = value;
        }

        public virtual List<Candidate> Entries
        {
            get => _entries;
            set => _entries = value;
        }

        /// <summary>
        /// NaN stands for a rate that has not been set. Test for it with double.IsNaN, because
        /// comparing with == against NaN is always false.
        /// </summary>
        private double _rate = double.NaN;
        private List<Candidate> _entries = new List<Candidate>();

        public Holding()
        {
        }
    }

    public class HoldingSet : App.Core.EntityBase, DynamicInputs.SummaryInput, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        public virtual IReadOnlyList<Holding> Items
        {
            get => _items;
        }

        [Annotations4.RuleLambda]
        public virtual IReadOnlyList<double> Weights
        {
            get => _weights;
        }

        public HoldingSet(IEnumerable<Holding> items, IEnumerable<double> weights)
        {
            // A null argument leaves the list null, replacing the empty-list initializer. The
            // lengths of items and weights are not checked against each other.
            _items = items?.ToList();
            _weights = weights?.ToList();
        }

        /// <summary>
        /// Wraps one holding, which may be null, with weight 1.
        /// </summary>
        public static explicit operator HoldingSet(Holding holding) => new HoldingSet(new List<Holding>() { holding }, new double[] { 1 });

        private readonly IReadOnlyList<Holding> _items = new List<Holding>();
        private readonly IReadOnlyList<double> _weights = new List<double>();
    }
}
