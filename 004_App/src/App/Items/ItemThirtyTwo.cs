/*
 * Item whose Index reads 1; the other settings stay at 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemThirtyTwo
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int index = 1;
		/// <summary>
		/// Uses BGX, the same call as ItemTwentySix, for its title.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGX();

		public override int Index =>
			index;

		public override string Title =>
			title;
	}
}
