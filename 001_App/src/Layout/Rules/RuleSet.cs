/*
 * RuleSet stores one primary 3D point, a list of secondary points and an App.Codes.Alignment mode,
 * and each of them can be freely set.
 */
using System.Collections.Generic;

namespace Layout.Rules
{
    public class RuleSet : App.Contracts3.EntityBase, Records4.IComponent, Records4.IDescribable, App.Contracts3.IRecord
    {
        public virtual Geometry.Vector3D Primary { get => Primary__BackingField; set => Primary__BackingField = value; }
        public virtual List<Geometry.Vector3D> Secondary { get => Secondary__BackingField; set => Secondary__BackingField = value; }
        public virtual App.Codes.Alignment Mode { get => Mode__BackingField; set => Mode__BackingField = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Geometry.Vector3D Primary__BackingField = null;
        /// <summary>
        /// This list starts null rather than empty, so adding to Secondary on a new instance throws
        /// until a list is assigned.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Geometry.Vector3D> Secondary__BackingField = null;
        /// <summary>
        /// Mode is Center until a different mode is set.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Codes.Alignment Mode__BackingField = App.Codes.Alignment.Center;
    }
}
