/*
 * Stores a list of integer samples and a weight. The list starts empty and the weight starts at 0.
 */
using System;
using System.Collections.Generic;

namespace App.Models3
{
    public partial class SampleBatch : App.Contracts3.EntityBase, global::Model.Nodes.IIndexed, App.Contracts3.IEntity, App.Contracts3.IRecord, Storage.IStorable
    {
        public virtual List<int> Samples { get => _samples; set => _samples = value; }
        [App.Settings2.TitleEntry]
        public virtual System.Double Weight { get => _weight; set => _weight = value; }
        #region Implementations for field: Samples

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<int> _samples = new List<int>();

        #endregion
        #region Implementations for field: Weight

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _weight = 0;

        #endregion
    }
}
