/*
 * Property-only attribute over SchemaEntryBase that overrides only Key2, read from
 * Resources.StringTable.aXr(). Every numeric member stays as the base defines it.
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile29 : SchemaEntryBase
	{
		#region Properties
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXr();
		#endregion
	}
}
