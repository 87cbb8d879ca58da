/*
 * Property-only attribute over SchemaEntryBase with Priority 2, Offset -2 and Key2 from
 * Resources.StringTable.nA(). Order is not overridden, unlike SettingProfile13 and
 * SettingProfile14, which add Order 1.
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile30 : SchemaEntryBase
	{
		#region Properties
		public override int Priority { get { return pPriority; } }
		public override int Offset { get { return pOffset; } }
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pPriority = 2;
		/// <summary>
		/// The same Offset of -2 as most profiles that override Offset. Only SettingProfile03 uses
		/// -1.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pOffset = -2;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.nA();
		#endregion
	}
}
