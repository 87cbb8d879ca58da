using Aggregation;
using System.Collections.ObjectModel;
using System;
using xb6ac13f9b7a28cc1;
using Geometry.Model;
using App.Core;
using Elements;
using Contouring.Text;

namespace Bundles
{
    /// <summary>
    /// Represents a result with a primary polyline, a name, items and readings
    /// </summary>
    public class Bundle : EntityBase, IAmount, IValued
    {
        /// <summary>
        /// Primary polyline
        /// </summary>
        private readonly Polyline _rating;
        /// <summary>
        /// May be null, because the constructor stores the argument as given.
        /// </summary>
        public virtual Polyline Primary => _rating;

        /// <summary>
        /// Item polylines
        /// </summary>
        private readonly ReadOnlyCollection<Polyline> _evaluatedIndices;
        public virtual ReadOnlyCollection<Polyline> Items => _evaluatedIndices;

        /// <summary>
        /// Readings
        /// </summary>
        private readonly ReadOnlyCollection<Reading> _classificationResults;
        public virtual ReadOnlyCollection<Reading> Readings => _classificationResults;

        /// <summary>
        /// Index of this result in a series
        /// </summary>
        private readonly int _index = -1;
        /// <summary>
        /// Returns -1 unless a non-negative index was passed to the constructor.
        /// </summary>
        public virtual int Rank => _index;

        private string _name = StringTable.GetString1();
        public override string Name { get => _name; set => _name = value; }

        public Bundle (
            Polyline rating = null,
            ReadOnlyCollection<Polyline> indices = null,
            ReadOnlyCollection<Reading> classificationResults = null,
            int index = -1)
        {
            _rating = rating;
            // A null item list becomes an empty read-only collection, so Items is never null and
            // callers can count it without a check.
            _evaluatedIndices = indices ?? new ReadOnlyCollection<Polyline>(new System.Collections.Generic.List<Polyline>());
            // A null reading list likewise becomes empty, so Readings is never null.
            _classificationResults = classificationResults ?? new ReadOnlyCollection<Reading>(new System.Collections.Generic.List<Reading>());
            // An index of -1 is the default and means the bundle has no place in a series.
            _index = index;
        }
    }
}
