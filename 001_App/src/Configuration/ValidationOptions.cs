/*
 * Options object with a single switch, IsEnabled, which starts as true until it is set otherwise.
 */
using System.Diagnostics;
using App.Contracts3;
using App.Tracks;

namespace Configuration
{
    public class ValidationOptions : EntityBase, IClusterOptions, IEntity, IRecord
    {
        public bool IsEnabled { get => isEnabled; set => isEnabled = value; }
        #region ns
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isEnabled = true;
        #endregion
    }
}
