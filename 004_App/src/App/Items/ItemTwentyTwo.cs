/*
 * Item with Index 1, Level 2 and Offset -3; Min, Priority, Step and Max keep the base value 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemTwentyTwo
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int index = 1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int level = 2;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -3;
		/// <summary>
		/// Differs from ItemNineteen and ItemTwenty in Offset (-3 against their -2) and in its
		/// title call, np.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.np();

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
