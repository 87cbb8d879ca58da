/*
 * Property-only attribute over SchemaEntryBase with Order 1, Priority -1 and Key2 from
 * Resources.StringTable.aXJ(). Offset is left to the base class.
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile10 : SchemaEntryBase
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
		/// This differs from SettingProfile09 and SettingProfile12 only in this Priority value and
		/// the key, since all three use Order 1.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pPriority = -1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXJ();
		#endregion
	}
}
