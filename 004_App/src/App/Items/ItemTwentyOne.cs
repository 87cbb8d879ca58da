/*
 * Item with Index 1 and Offset -3; Level, Min, Priority, Step and Max stay at 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemTwentyOne
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int index = 1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -3;
		/// <summary>
		/// The title is read from BGV once, when the item is constructed.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGV();

		public override int Index =>
			index;

		public override int Offset =>
			offset;

		public override string Title =>
			title;
	}
}
