/*
 * Sets Order to 1 and reads Label once from StringTable.RankedFooterLabel. Its valid targets come
 * from Descriptor, since no AttributeUsage is declared here.
 */
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	public class RankedFooterDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankedFooterLabel();
		public override string Label =>
			label;
	};
};
