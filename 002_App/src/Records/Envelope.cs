/*
 * Wraps a single geometry header on EntityBase, starting as null until a caller assigns one.
 */
using Entities;

namespace Records
{
    public class Envelope : EntityBase, IIdentified
    {

        public virtual Geometry.Shapes.IGeometry Header
        {
            get => header;
            set => header = value;
        }

        #region Definición Variables

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Geometry.Shapes.IGeometry header = null;

        #endregion
    }
}
