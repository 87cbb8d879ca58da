/*
 * Item whose Level reads 2; Offset, Min, Priority, Index, Step and Max stay at 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemEleven
		: ItemBase
	{
		/// <summary>
		/// Separate from the base field, which stays 0; the override returns this one.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int level = 2;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGr();

		public override int Level =>
			level;

		public override string Title =>
			title;
	}
}
