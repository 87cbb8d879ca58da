/*
 * Holds two read-only sequences, Points and Values, each copied into a new list when the object is
 * built.
 */
using System.Collections.Generic;
using System.Linq;
using Annotations4;
using App.Core;
using App.Summary;

namespace App.Portfolio
{
    public class DataSeries : EntityBase, SummaryInput, IResettable, IValued, IAmount, AttributeInfo
    {
        public virtual IReadOnlyList<Holding> Points => _points;

        [RuleAlt]
        public virtual IReadOnlyList<double> Values => _tangentialOffsets;

        private readonly IReadOnlyList<Holding> _points = new List<Holding>();
        private readonly IReadOnlyList<double> _tangentialOffsets = new List<double>();

        /// <summary>
        /// The field initializers run first, then this body replaces both lists. A null argument
        /// leaves that property null, and nothing checks that the two counts match.
        /// </summary>
        public DataSeries(IEnumerable<Holding> points, IEnumerable<double> tangentialOffsets)
        {
            _points = points?.ToList();
            _tangentialOffsets = tangentialOffsets?.ToList();
        }
    }
}
