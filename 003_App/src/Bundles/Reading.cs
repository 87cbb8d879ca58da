using Aggregation;
using Bundles;
using App.Core;
using Elements;
using System;
using RecordContracts;
using Geometry.Model;

namespace Bundles
{
    /// <summary>
    /// Wraps a source point together with an index.
    /// </summary>
    public class Reading : EntityBase, Curve2, IGeometryItem, IValued, IIndexed, IResettable, xb6ac13f9b7a28cc1.IConvertible
    {
        /// <summary>
        /// The wrapped source point.
        /// </summary>
        private Point2 _unfilteredResult;
        /// <summary>
        /// Unset by default, so a reading built without a source point has none.
        /// </summary>
        public virtual Point2 Source { get => _unfilteredResult; set => _unfilteredResult = value; }

        private int _index = -1;
        /// <summary>
        /// -1 means no index has been assigned.
        /// </summary>
        public virtual int Index { get => _index; set => _index = value; }

        /// <summary>
        /// The explicit conversion sets only Source, so the index stays at -1.
        /// </summary>
        public static explicit operator Reading(Point2 result) => new Reading { Source = result };
    }
}
