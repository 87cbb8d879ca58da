/*
 * Item whose Max reads 1 rather than 0; every other setting keeps the base value 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemFive
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int max = 1;
		/// <summary>
		/// Evaluated when each instance is constructed, not on each Title read.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGo();

		public override int Max =>
			max;

		public override string Title =>
			title;
	}
}
