/*
 * Item with Index 1 and a negative Level of -3; the remaining settings read 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemFifteen
		: ItemBase
	{
		/// <summary>
		/// Base-typed callers still see 1 and -3, since the properties are virtual.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int index = 1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int level = -3;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGt();

		public override int Index =>
			index;

		public override int Level =>
			level;

		public override string Title =>
			title;
	}
}
