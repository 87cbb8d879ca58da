/*
 * Property-only attribute over SchemaEntryBase that overrides only Width, fixed at 1, and Key2,
 * read from Resources.StringTable.anY().
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile33 : SchemaEntryBase
	{
		#region Properties
		public override int Width { get { return pWidth; } }
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		/// <summary>
		/// Width is 1 here and -1 in SettingProfile34. These are the only two profiles that
		/// override Width.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pWidth = 1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.anY();
		#endregion
	}
}
