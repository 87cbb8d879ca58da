/*
 * Pairs a score with a list of comparable items, neither of which can be reassigned after
 * construction.
 */
using System;
using System.Collections.Generic;
using App.Contracts3;

namespace App.Ranges2
{
    public class ComparableSeries : EntityBase, IDescribed, IRecord
    {
        public virtual double Score { get; } = double.NaN;
        public virtual List<IComparable> Items { get; }

        public ComparableSeries(double score, List<IComparable> items)
        {
            Score = score;
            // Keeps the caller's own list, so later changes to it show here.
            Items = items;
        }
    }
}
