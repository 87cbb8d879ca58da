/*
 * Item that overrides Index -1, Level -2, Offset 3 and Step 2; Min, Priority and Max stay 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemSixteen
		: ItemBase
	{
		/// <summary>
		/// These are the same values as ItemSeventeen except Level, which is -2 here rather than
		/// -3.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int index = -1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int level = -2;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = 3;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int step = 2;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.aFj();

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
