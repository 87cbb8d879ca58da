/*
 * Describes a route as a source vector, an axis set and an axis style, all starting null. It adds
 * two explicit conversions that build a new Route from geometry, so callers write a cast such as
 * (Route)vector.
 */
namespace App.Models3
{
    public partial class Route : App.Contracts3.EntityBase, Records4.IComponent, Records4.IDescribable, App.Contracts3.IRecord, global::Model.Nodes.ICursored, App.Contracts3.IEntity, Storage.IStorable
    {
        public virtual global::Geometry.Vector3D Source { get => _source; set => _source = value; }
        public virtual global::Geometry.AxisSet Target { get => _target; set => _target = value; }
        public virtual App.Styling.AxisStyle Extra { get => _extra; set => _extra = value; }
        #region Implementations for field: Source

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Geometry.Vector3D _source = null;

        #endregion
        #region Implementations for field: Target

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Geometry.AxisSet _target = null;

        #endregion
        #region Implementations for field: Extra

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Styling.AxisStyle _extra = null;

        #endregion
        
        /// <summary>
        /// Only Source is filled; Target and Extra stay null in the returned Route.
        /// </summary>
        public static explicit operator Route(global::Geometry.Vector3D vector) {
            return new Route { Source = vector };
        }
        /// <summary>
        /// Source takes frame.Rotation, and Target takes the frame itself cast to AxisSet through a
        /// conversion defined on those types. Extra is left null.
        /// </summary>
        public static explicit operator Route(Mechanics.Frame2 frame) {
            return new Route { Source = frame.Rotation, Target = (global::Geometry.AxisSet)frame };
        }

    }
}
