/*
 * Property-only attribute over SchemaEntryBase with Order 1, Priority -1, Offset -2 and Key2 from
 * Resources.StringTable.aXQ().
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile24 : SchemaEntryBase
	{
		#region Properties
		public override int Order { get { return pOrder; } }
		public override int Priority { get { return pPriority; } }
		public override int Offset { get { return pOffset; } }
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pOrder = 1;
		/// <summary>
		/// SettingProfile28 and SettingProfile32 use this same Priority, the same Order and Offset,
		/// and the same key source. Editing one leaves the other two unchanged.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pPriority = -1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pOffset = -2;
		/// <summary>
		/// The key source aXQ() is shared with SettingProfile28 and SettingProfile32, so all three
		/// report matching Key2 strings whenever the table returns the same value.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXQ();
		#endregion
	}
}
