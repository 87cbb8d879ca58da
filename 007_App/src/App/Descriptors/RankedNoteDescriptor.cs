/*
 * Descriptor returning Order 1 and a Label fetched once from StringTable.RankedNoteLabel. No
 * AttributeUsage appears here, so Descriptor's applies.
 */
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	public class RankedNoteDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankedNoteLabel();
		public override string Label =>
			label;
	};
};
