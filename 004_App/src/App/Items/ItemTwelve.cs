/*
 * Item whose Level reads 1; the other settings keep the base value 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemTwelve
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int level = 1;
		/// <summary>
		/// The title comes from BGS at construction.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGS();

		public override int Level =>
			level;

		public override string Title =>
			title;
	}
}
