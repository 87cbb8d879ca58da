/*
 * Item with Level 1 and Offset -2; Min, Priority, Index, Step and Max read 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemThree
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int level = 1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -2;
		/// <summary>
		/// The title is read from BGO once per instance.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGO();

		public override int Level =>
			level;

		public override int Offset =>
			offset;

		public override string Title =>
			title;
	}
}
