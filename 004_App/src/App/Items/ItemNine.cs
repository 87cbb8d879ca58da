/*
 * Item whose Offset reads -2; Level, Index and the rest stay at 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemNine
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -2;
		/// <summary>
		/// The title field is set once per instance by calling BGq.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGq();

		public override int Offset =>
			offset;

		public override string Title =>
			title;
	}
}
