/*
 * Item whose Max reads 1; every other setting stays at 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemTwentyNine
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int max = 1;
		/// <summary>
		/// The title comes from BGy and is read once per instance.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGy();

		public override int Max =>
			max;

		public override string Title =>
			title;
	}
}
