/*
 * Property-only attribute over SchemaEntryBase that overrides just Offset, set to -1, and Key2,
 * taken from Resources.StringTable.aXg().
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile03 : SchemaEntryBase
	{
		#region Properties
		public override int Offset { get { return pOffset; } }
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pOffset = -1;
		/// <summary>
		/// Resolved at construction, so each instance holds whatever string the table returned at
		/// that moment.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXg();
		#endregion
	}
}
