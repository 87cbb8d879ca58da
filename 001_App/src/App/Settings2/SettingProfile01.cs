/*
 * Property-only attribute built on SchemaEntryBase that fixes Order at 1, Priority at 1 and Offset
 * at -2, and takes Key2 from Resources.StringTable.aeg(). Any base member it does not override
 * keeps the base class's value.
 */
using System;

namespace App.Settings2
{
	/// <summary>
	/// AttributeUsage compiles only on System.Attribute subclasses, so SchemaEntryBase must be an
	/// attribute type, and this one can be placed only on properties.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class SettingProfile01 : SchemaEntryBase
	{
		#region Properties
		public override int Order { get { return pOrder; } }
		public override int Priority { get { return pPriority; } }
		public override int Offset { get { return pOffset; } }
		public override string Key2 { get { return pKey; } }
		#endregion
		#region Fields
		/// <summary>
		/// Field initializers run on every construction. Reflection may build a new instance each
		/// time the attribute is read, and each instance gets these same constants.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pOrder = 1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pPriority = 1;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int pOffset = -2;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly string pKey = Resources.StringTable.aeg();
		#endregion
	}
}
