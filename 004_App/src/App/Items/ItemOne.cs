/*
 * Item whose Index reads 1; every other setting is the base 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemOne
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int index = 1;
		/// <summary>
		/// The title is fixed at construction from BGN.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGN();

		public override int Index =>
			index;

		public override string Title =>
			title;
	}
}
