/*
 * Item with Index 1, Level 2 and Offset -2; Min, Priority, Step and Max keep the base value 0.
 */
using System.Diagnostics;

namespace App.Items
{
	public class ItemNineteen
		: ItemBase
	{
		/// <summary>
		/// Each field shadows a private base field of the same name, and only the matching override
		/// makes it visible.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int index = 1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int level = 2;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -2;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string title = global::App.Resources.StringResources.aoR();

		public override int Index =>
			index;

		public override int Level =>
			level;

		public override int Offset =>
			offset;

		public override string Title =>
			title;
	}
}
