/*
 * Property-only attribute over SchemaEntryBase that overrides only Length, fixed at 1, and Key2,
 * read from Resources.StringTable.aXh().
 */
using System;

namespace App.Settings2
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile06 : SchemaEntryBase
	{
		#region Properties
		public override int Length { get { return pLength; } }
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		/// <summary>
		/// A readonly field initialized inline, so Length gives the same value for the whole life
		/// of every instance.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pLength = 1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aXh();
		#endregion
	}
}
