/*
 * Entity holding a list of Curve2 items, null until a caller assigns it.
 */
using System.Collections.Generic;
using App.Contracts3;
using Geometry;

namespace ElementGraphModels
{
    internal class ElementItemList : EntityBase
    {
        internal List<Curve2> Items { get; set; } = null;
    }
}
