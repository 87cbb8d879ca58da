/*
 * Wraps a sequence of points as a read-only list and adds no other state.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Core;
using Geometry.Model;

namespace App.Portfolios
{
    public class SampleList : EntityBase, ISampleContainer, IResettable, IValued, IAmount
    {
        public SampleList(IEnumerable<Point2> samples)
        {
            // The points are copied by ToList before wrapping, so Samples does not follow the
            // source; a null samples argument throws.
            Samples = new ReadOnlyCollection<Point2>(samples.ToList());
        }

        public virtual ReadOnlyCollection<Point2> Samples { get; }
    }
}
