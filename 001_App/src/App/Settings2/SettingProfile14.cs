/*
 * Property-only attribute over SchemaEntryBase with Order 1, Priority 2, Offset -2 and Key2 from
 * Resources.StringTable.aXL(). Its numbers match SettingProfile13 and its key does not.
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile14 : SchemaEntryBase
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
		/// Same Priority as SettingProfile13 and SettingProfile30. Changing it here affects only
		/// this attribute type.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pPriority = 2;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pOffset = -2;
		/// <summary>
		/// Evaluated in the field initializer, so the table call runs each time an instance is
		/// constructed.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXL();
		#endregion
	}
}
