/*
 * Item whose Step reads 1 instead of 0; the other settings stay at zero.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemEighteen
		: ItemBase
	{
		/// <summary>
		/// Shadows the base's private step; only the override exposes this value.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int step = 1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.amo();

		public override int Step =>
			step;

		public override string Title =>
			title;
	}
}
