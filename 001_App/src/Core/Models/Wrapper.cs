/*
 * Wrapper holds one 3D point, Target, which can also be reached as the ICursored Cursor.
 */
namespace Core.Models
{
    public class Wrapper : App.Contracts3.EntityBase, Records4.IComponent, Records4.IDescribable, App.Contracts3.IRecord, Model.Nodes.ICursored, App.Contracts3.IEntity, Storage.IStorable
    {
        public virtual Geometry.Vector3D Target { get => Target__BackingField; set => Target__BackingField = value; }
        Geometry.Vector3D Model.Nodes.ICursored.Cursor { get => Target; set => Target = value; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Geometry.Vector3D Target__BackingField = null;

        /// <summary>
        /// Each cast builds a new Wrapper, so two casts of the same vector give two distinct
        /// objects that hold that one vector.
        /// </summary>
        public static explicit operator Wrapper(Geometry.Vector3D vector)
        {
            return new Wrapper() { Target = vector };
        }

    }
}
