/*
 * Overrides only Order, fixed at 1, and Key2, read from Resources.StringTable.aXm(). With no
 * AttributeUsage declared here, its allowed targets follow SchemaEntryBase or the framework
 * default.
 */
namespace App.Settings2
{
	public class SettingProfile17 : SchemaEntryBase
	{
		#region Properties
		public override int Order { get { return pOrder; } }

		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pOrder = 1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXm();
		#endregion
	}
}
