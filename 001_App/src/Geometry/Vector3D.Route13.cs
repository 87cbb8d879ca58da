// Member of Vector3D that no file holds, written from its caller (Routing RemoveNodesFromSheet
// removes the sheet points an edge owns; issue 5 job 3, round 22; guess).
using System;

namespace Geometry
{
    public partial class Vector3D
    {
        /// <summary>The id of the edge or record the point belongs to; Guid.Empty when unset.</summary>
        public virtual Guid OwnerId { get; set; } = Guid.Empty;
    }
}
