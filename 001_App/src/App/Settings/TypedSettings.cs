/*
 * A section type that holds a DefaultOptions payload, created per instance. The explicit
 * IExportItem<DefaultOptions>.Item forwards to the virtual Payload, so both views share the one
 * field.
 */
using Configuration2;
using ElementTagExport;

namespace App.Settings
{
    public class TypedSettings : SettingsBase, IExportItem<DefaultOptions>
    {
        DefaultOptions IExportItem<DefaultOptions>.Item { get => Payload; set => Payload = value; }

        public virtual DefaultOptions Payload
        {
            get { return payload; }
            set { payload = value; }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DefaultOptions payload = new DefaultOptions();
    }
}
