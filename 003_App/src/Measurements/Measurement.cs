/*
 * Holds a read-only score together with the list of comparable values it came from, both fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using App.Core;

namespace Measurements
{
    /// <summary>
    /// A score together with the values it was taken from
    /// </summary>
    public class Measurement : EntityBase, IAmount, IValued
    {
        private readonly List<IComparable> _values;

        public virtual double Score
        {
            get => _score;
        }

        public virtual List<IComparable> Values
        {
            get => _values;
        }

        /// <summary>
        /// The constructor always overwrites this NaN initializer, so Score holds whatever the
        /// caller passed, NaN included.
        /// </summary>
        private readonly double _score = double.NaN;

        public Measurement(double score, List<IComparable> values)
        {
            this._score = score;
            // Stores the caller's list reference, so later changes the caller makes to that list
            // show through Values.
            this._values = values;
        }
    }
}
