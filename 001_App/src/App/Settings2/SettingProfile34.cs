/*
 * Property-only attribute over SchemaEntryBase that overrides only Width, fixed at -1, and Key2,
 * read from Resources.StringTable.aXS().
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile34 : SchemaEntryBase
	{
		#region Properties
		public override int Width { get { return pWidth; } }
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		/// <summary>
		/// The negative counterpart of SettingProfile33's Width of 1. It is returned unchanged by
		/// the Width override.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pWidth = -1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXS();
		#endregion
	}
}
