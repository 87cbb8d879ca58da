/*
 * Property-only attribute over SchemaEntryBase that overrides only Priority, fixed at 1, and Key2,
 * read from Resources.StringTable.aal().
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile05 : SchemaEntryBase
	{
		#region Properties
		public override int Priority { get { return pPriority; } }
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		/// <summary>
		/// DebuggerBrowsable Never hides this backing field from debugger views, so the value shows
		/// up through Priority instead.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pPriority = 1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aal();
		#endregion
	}
}
