/*
 * A concrete settings type that reuses TypedSettings unchanged; its constructor adds no state.
 */
using ElementTagExport;

namespace App.Settings
{
	public class DefaultSettings : TypedSettings
	{
		public DefaultSettings()
		{}
	}
}
