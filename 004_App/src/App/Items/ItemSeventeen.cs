/*
 * Item that overrides four settings: Index -1, Level -3, Offset 3 and Step 2; Min, Priority and
 * Max stay 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemSeventeen
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int index = -1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int level = -3;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = 3;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int step = 2;
		/// <summary>
		/// Differs from ItemSixteen only in Level (-3 versus -2) and in the title call, BGU versus
		/// aFj.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGU();

		public override int Index =>
			index;

		public override int Level =>
			level;

		public override int Offset =>
			offset;

		public override int Step =>
			step;

		public override string Title =>
			title;
	}
}
