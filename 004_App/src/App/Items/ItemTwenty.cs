/*
 * Item with Index 1, Level 2 and Offset -2, the same three values as ItemNineteen; the rest stay
 * 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemTwenty
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int index = 1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int level = 2;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -2;
		/// <summary>
		/// The title call, BGu, is what separates this item from ItemNineteen, which uses aoR.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGu();

		public override int Index =>
			index;

		public override int Level =>
			level;

		public override int Offset =>
			offset;

		public override string Title =>
			title;
	}
}
