/*
 * Property-only attribute over SchemaEntryBase with Order 1, Priority -2 and Key2 from
 * Resources.StringTable.aXi(). Offset and the other members come from the base class.
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile09 : SchemaEntryBase
	{
		#region Properties
		public override int Order { get { return pOrder; } }
		public override int Priority { get { return pPriority; } }
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pOrder = 1;
		/// <summary>
		/// This is the same negative Priority as SettingProfile04, but here it is paired with Order
		/// 1 instead of Length 1.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pPriority = -2;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXi();
		#endregion
	}
}
