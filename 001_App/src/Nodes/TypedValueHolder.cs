/*
 * Entity carrying one chart element layer in Payload. It stays null until assigned, and the
 * property reads and writes the backing field directly.
 */
using System.Diagnostics;
using App.Contracts3;

namespace Nodes
{
    public class TypedValueHolder : EntityBase, IPlacement, IEntity, IRecord
    {
        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ChartLayout.ChartElementLayer payload = null;
        #endregion

        #region Public Properties

        public virtual ChartLayout.ChartElementLayer Payload
        {
            get => payload;
            set => payload = value;
        }
        #endregion
    }
}
