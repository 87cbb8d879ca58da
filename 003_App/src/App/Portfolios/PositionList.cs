/*
 * Wraps a sequence of curve legs as a read-only list and adds no other state.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Core;
using Geometry.Model;

namespace App.Portfolios
{
    public class PositionList : EntityBase, ILegContainer, IResettable, IValued, IAmount
    {
        public PositionList(IEnumerable<Curve3> legs)
        {
            // ToList copies the legs, so changes to the source sequence are not seen here; a null
            // argument throws.
            Legs = new ReadOnlyCollection<Curve3>(legs.ToList());
        }

        public virtual ReadOnlyCollection<Curve3> Legs { get; }
    }
}
