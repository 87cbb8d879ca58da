/*
 * Item with every setting at 0; its title is read from BGT.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemFourteen
		: ItemBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.BGT();

		public override string Title =>
			title;
	}
}
