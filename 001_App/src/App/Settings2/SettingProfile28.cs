/*
 * Property-only attribute over SchemaEntryBase with Order 1, Priority -1, Offset -2 and Key2 from
 * Resources.StringTable.aXQ().
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile28 : SchemaEntryBase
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
		/// Every value here matches SettingProfile24 and SettingProfile32, including the key
		/// source, so the three types report the same members.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pPriority = -1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pOffset = -2;
		/// <summary>
		/// The call runs per instance at construction. The three types that share aXQ() each make
		/// their own call.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXQ();
		#endregion
	}
}
