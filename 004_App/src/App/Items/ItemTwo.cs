/*
 * Item whose Index reads 1; every other setting keeps the base value 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemTwo
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int index = 1;
		/// <summary>
		/// The title is read from BGn when the item is constructed.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGn();

		public override int Index =>
			index;

		public override string Title =>
			title;
	}
}
