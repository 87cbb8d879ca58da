/*
 * Property-only attribute over SchemaEntryBase that changes nothing but Key2, read from
 * Resources.StringTable.aXI(). All numeric members stay as the base defines them.
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile08 : SchemaEntryBase
	{
		#region Properties
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXI();
		#endregion
	}
}
