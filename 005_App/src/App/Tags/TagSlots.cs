using System.Diagnostics;
using App.Strings;

namespace App.Tags
{
	/// <summary>
	/// Twelve tag slots typed as object; each starts with the value from
	/// StringTable.GetEmptyText(), and the setters accept any value, null included.
	/// </summary>
	public partial class PrimarySlots : ITagSet
	{
		public virtual object AlphaSlot01 { get => alphaSlot01; set => alphaSlot01 = value; }

		public virtual object AlphaSlot03 { get => alphaSlot03; set => alphaSlot03 = value; }

		public virtual object AlphaSlot05 { get => alphaSlot05; set => alphaSlot05 = value; }

		public virtual object AlphaSlot07 { get => alphaSlot07; set => alphaSlot07 = value; }

		public virtual object AlphaSlot09 { get => alphaSlot09; set => alphaSlot09 = value; }

		public virtual object AlphaSlot11 { get => alphaSlot11; set => alphaSlot11 = value; }

		public virtual object AlphaSlot02 { get => alphaSlot02; set => alphaSlot02 = value; }

		public virtual object AlphaSlot04 { get => alphaSlot04; set => alphaSlot04 = value; }

		public virtual object AlphaSlot06 { get => alphaSlot06; set => alphaSlot06 = value; }

		public virtual object AlphaSlot08 { get => alphaSlot08; set => alphaSlot08 = value; }

		public virtual object AlphaSlot10 { get => alphaSlot10; set => alphaSlot10 = value; }

		public virtual object AlphaSlot12 { get => alphaSlot12; set => alphaSlot12 = value; }

		/// <summary>
		/// Hidden from the debugger so each slot shows once, through its property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object alphaSlot01 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object alphaSlot03 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object alphaSlot05 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object alphaSlot07 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object alphaSlot09 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object alphaSlot11 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object alphaSlot02 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object alphaSlot04 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object alphaSlot06 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object alphaSlot08 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object alphaSlot10 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object alphaSlot12 = StringTable.GetEmptyText();
	}
}

namespace App.Tags
{
	/// <summary>
	/// Fourteen tag slots typed as object, set up the same way as PrimarySlots.
	/// </summary>
	public partial class SecondarySlots : ITagSet
	{
		public virtual object BetaSlot01 { get => betaSlot01; set => betaSlot01 = value; }

		public virtual object BetaSlot03 { get => betaSlot03; set => betaSlot03 = value; }

		public virtual object BetaSlot05 { get => betaSlot05; set => betaSlot05 = value; }

		public virtual object BetaSlot07 { get => betaSlot07; set => betaSlot07 = value; }

		public virtual object BetaSlot09 { get => betaSlot09; set => betaSlot09 = value; }

		public virtual object BetaSlot11 { get => betaSlot11; set => betaSlot11 = value; }

		public virtual object BetaSlot13 { get => betaSlot13; set => betaSlot13 = value; }

		public virtual object BetaSlot02 { get => betaSlot02; set => betaSlot02 = value; }

		public virtual object BetaSlot04 { get => betaSlot04; set => betaSlot04 = value; }

		public virtual object BetaSlot06 { get => betaSlot06; set => betaSlot06 = value; }

		public virtual object BetaSlot08 { get => betaSlot08; set => betaSlot08 = value; }

		public virtual object BetaSlot10 { get => betaSlot10; set => betaSlot10 = value; }

		public virtual object BetaSlot12 { get => betaSlot12; set => betaSlot12 = value; }

		public virtual object BetaSlot14 { get => betaSlot14; set => betaSlot14 = value; }

		/// <summary>
		/// Hidden from the debugger so each slot shows once, through its property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object betaSlot01 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object betaSlot03 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object betaSlot05 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object betaSlot07 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object betaSlot09 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object betaSlot11 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object betaSlot13 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object betaSlot02 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object betaSlot04 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object betaSlot06 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object betaSlot08 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object betaSlot10 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object betaSlot12 = StringTable.GetEmptyText();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object betaSlot14 = StringTable.GetEmptyText();
	}
}
