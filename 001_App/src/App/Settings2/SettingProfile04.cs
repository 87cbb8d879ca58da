/*
 * Property-only attribute over SchemaEntryBase that overrides Priority, Length and Key2. Order and
 * Offset are not overridden and stay as the base defines them.
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile04 : SchemaEntryBase
	{
		#region Properties
		public override int Priority { get { return pPriority; } }
		public override int Length { get { return pLength; } }
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pPriority = -2;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pLength = 1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXH();
		#endregion
	}
}
