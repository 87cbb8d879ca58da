/*
 * Descriptor with Order 1 and Label taken once from StringTable.RankedTitleLabel. Its permitted
 * targets are those inherited from Descriptor.
 */
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	public class RankedTitleDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankedTitleLabel();
		public override string Label =>
			label;
	};
};
