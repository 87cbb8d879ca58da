/*
 * Holds one StatusLevel value, Orientation, starting at StatusLevel.Value2 and settable without
 * checks through a virtual property over a debugger-hidden field.
 */
using Newtonsoft.Json;
using App.Data;
using Geometry;
using Core;

namespace App.Model
{
    public class OrientationSettings : RecordBase
    {
        public virtual StatusLevel Orientation
        {
            get => orientation;
            set => orientation = value;
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private StatusLevel orientation
            = StatusLevel.Value2;
    }
}
