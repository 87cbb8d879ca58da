/*
 * Descriptor with Order 1 and Label from StringTable.RankOnlyLabel. It declares no AttributeUsage
 * of its own, so its allowed targets follow Descriptor's.
 */
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	public class RankOnlyDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankOnlyLabel();
		public override string Label =>
			label;
	};
};
