/*
 * Entity mapping each ConstraintGroup key to a list of ConstraintGroup values; the dictionary
 * stays null until assigned.
 */
using System.Collections.Generic;
using App.Contracts3;
using Geometry;

namespace ElementGraphModels
{
    internal class ElementLookupMap : EntityBase
    {
        internal Dictionary<ConstraintGroup, List<ConstraintGroup>> ItemGroups { get; set; } = null;
    }
}
