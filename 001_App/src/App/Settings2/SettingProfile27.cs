/*
 * Property-only attribute over SchemaEntryBase that overrides only Priority, fixed at 3, and Key2,
 * read from Resources.StringTable.aXR().
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile27 : SchemaEntryBase
	{
		#region Properties
		public override int Priority { get { return pPriority; } }
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		/// <summary>
		/// Returned as-is by Priority. Order, Offset and the other members are not overridden and
		/// keep their base values.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pPriority = 3;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXR();
		#endregion
	}
}
