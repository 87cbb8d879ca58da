/*
 * Holds a list of RecordLink entries, a list of Group2 children, an edge reference and a scale
 * factor, matching the RecordLink and Group2 type arguments of the IBandedNode interface it
 * declares. Both lists start empty and are returned by reference, so callers fill them in place.
 * Info starts null and Scale starts at 0.
 */
using System.Collections.Generic;

namespace App.Models3
{
    public partial class Catalog2 : App.Contracts3.EntityBase, IFilled, App.Contracts3.IEntity, App.Contracts3.IRecord, Records4.IEditable, Records4.IPersistable, Records4.IDescribable, global::Model.Nodes.IBandedNode<RecordLink, Group2>, Storage.IStorable
    {
        public virtual List<RecordLink> Entries { get => _entries; set => _entries = value; }
        public virtual List<Group2> Children { get => _children; set => _children = value; }
        #region Implementations for field: Entries

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<RecordLink> _entries = new List<RecordLink>();

        #endregion
        #region Implementations for field: Children

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Group2> _children = new List<Group2>();

        #endregion
        public virtual Pricing.IEdgeReference Info { get => _info; set => _info = value; }
        /// <summary>
        /// Scale carries the TitleEntry attribute like Plan.Ratio, Track.Length, Profile.Mass and
        /// SampleBatch.Weight, and its setter stores any double unchecked.
        /// </summary>
        [App.Settings2.TitleEntry]
        public virtual double Scale { get => _scale; set => _scale = value; }
        #region Implementations for field: Info

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Pricing.IEdgeReference _info = null;
        
        #endregion
        #region Implementations for field: Scale

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _scale = 0;

        #endregion
    }

}
