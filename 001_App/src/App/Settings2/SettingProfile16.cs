/*
 * Overrides only Order, fixed at 1, and Key2, read from Resources.StringTable.aXM(). It declares
 * no AttributeUsage of its own, so where it may be applied follows SchemaEntryBase or the
 * framework default.
 */
namespace App.Settings2
{
	public class SettingProfile16 : SchemaEntryBase
	{
		#region Properties
		public override int Order { get { return pOrder; } }

		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pOrder = 1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXM();
		#endregion
	}
}
