/*
 * Item with Level 1 and Offset -1; the other five settings read 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemSix
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int level = 1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -1;
		/// <summary>
		/// The title is set once per instance from BGp; the lower-case p distinguishes it from BGP,
		/// which ItemFour uses.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGp();

		public override int Level =>
			level;

		public override int Offset =>
			offset;

		public override string Title =>
			title;
	}
}
