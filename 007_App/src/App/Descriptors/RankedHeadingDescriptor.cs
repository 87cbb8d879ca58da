/*
 * Descriptor that fixes Order at 1 and takes Label from StringTable.RankedHeadingLabel at
 * construction. Without its own AttributeUsage, it keeps Descriptor's usage rules.
 */
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	public class RankedHeadingDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankedHeadingLabel();
		public override string Label =>
			label;
	};
};
