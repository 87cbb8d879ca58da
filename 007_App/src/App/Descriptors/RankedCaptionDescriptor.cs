/*
 * Descriptor with Order 1 and Label read once from StringTable.RankedCaptionLabel. Lacking its own
 * AttributeUsage, it takes the usage rules inherited from Descriptor.
 */
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	public class RankedCaptionDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankedCaptionLabel();
		public override string Label =>
			label;
	};
};
