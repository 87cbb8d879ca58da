/*
 * Batch groups a list of Tally entries under a MeshData origin.
 */
using System.Collections.Generic;
using App.Contracts3;
using Elements2;
using Geometry;

namespace App.Models4
{
    public class Batch : EntityBase, Container, IEntity, IRecord
    {
        /// <summary>
        /// Starts null, unlike Entries, so code that reads it must check it before use.
        /// </summary>
        public virtual MeshData Origin21 { get; set; } = null;

        public virtual List<Tally> Entries { get; set; } = new List<Tally>();
    }
}
