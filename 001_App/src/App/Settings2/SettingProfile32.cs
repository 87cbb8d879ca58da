/*
 * Property-only attribute over SchemaEntryBase with Order 1, Priority -1, Offset -2 and Key2 from
 * Resources.StringTable.aXQ().
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile32 : SchemaEntryBase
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
		/// Order, Priority and Offset all equal those in SettingProfile24 and SettingProfile28. Any
		/// change here would make this type diverge from those two.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pPriority = -1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pOffset = -2;
		/// <summary>
		/// The key comes from the same table method as SettingProfile24 and SettingProfile28, read
		/// once per instance during construction.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXQ();
		#endregion
	}
}
