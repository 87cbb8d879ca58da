/*
 * Wraps a single mutable list of Component objects; each instance starts with its own empty list,
 * and the setter may swap in another list or null.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace App.Simulation
{
    public class ComponentList : ModelBases.ModelBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<Component> _components = new System.Collections.Generic.List<Component>();

        public virtual System.Collections.Generic.List<Component> Components
        {
            get => _components;
            set => _components = value;
        }
    }
}
