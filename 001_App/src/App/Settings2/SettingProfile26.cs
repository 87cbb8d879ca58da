/*
 * Property-only attribute over SchemaEntryBase that overrides only Priority, fixed at 4, and Key2,
 * read from Resources.StringTable.aXq().
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile26 : SchemaEntryBase
	{
		#region Properties
		public override int Priority { get { return pPriority; } }
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		/// <summary>
		/// 4 is the highest Priority among these profiles, one above SettingProfile27's value of 3.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pPriority = 4;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXq();
		#endregion
	}
}
