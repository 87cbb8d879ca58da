/*
 * A settings section that carries a FlagOptions payload. The public Payload property and the
 * explicit IExportItem<FlagOptions>.Item both read and write the same field, which each instance
 * creates for itself.
 */
using Configuration2;
using ElementTagExport;

namespace App.Settings
{
	public class ElementOptions : SettingsBase, IExportItem<FlagOptions>
	{
		FlagOptions IExportItem<FlagOptions>.Item { get => Payload; set => Payload = value; }

		public virtual FlagOptions Payload
		{
			get { return payload; }
			set { payload = value; }
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private FlagOptions payload = new FlagOptions();
	}
}
