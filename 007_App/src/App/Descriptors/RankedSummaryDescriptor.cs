/*
 * Fixes Order at 1 and reads Label once per instance from StringTable.RankedSummaryLabel. Since it
 * declares no AttributeUsage of its own, Descriptor's usage rules hold.
 */
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	public class RankedSummaryDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankedSummaryLabel();
		public override string Label =>
			label;
	};
};
