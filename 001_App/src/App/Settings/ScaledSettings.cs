/*
 * A settings section that carries a LineOptions payload and a Weight that starts at 0.5. The
 * payload can be reached through both Payload and IExportItem<LineOptions>.Item.
 */
using Diagram.Model;
using Configuration2;
using ElementTagExport;

namespace App.Settings
{
    public class ScaledSettings : SettingsBase, IExportItem<LineOptions>
    {
        /// <summary>
        /// The explicit implementation forwards to the virtual Payload, so a subclass override of
        /// Payload also changes what Item returns and stores.
        /// </summary>
        LineOptions IExportItem<LineOptions>.Item { get => Payload; set => Payload = value; }

        public virtual LineOptions Payload
        {
            get { return payload; }
            set { payload = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private LineOptions payload = new LineOptions();

        public virtual double Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double weight = 0.5;
    }
}
