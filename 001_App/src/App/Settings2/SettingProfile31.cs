/*
 * Property-only attribute over SchemaEntryBase that overrides only Key2, read from
 * Resources.StringTable.Text214(), the same source SettingProfile25 uses.
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile31 : SchemaEntryBase
	{
		#region Properties
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.Text214();
		#endregion
	}
}
