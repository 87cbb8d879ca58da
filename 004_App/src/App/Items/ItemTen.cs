/*
 * Item whose Offset reads -1; every other setting stays at 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemTen
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -1;
		/// <summary>
		/// The title is read from BGR at construction.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGR();

		public override int Offset =>
			offset;

		public override string Title =>
			title;
	}
}
