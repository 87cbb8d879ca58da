/*
 * Order is 1 and Label comes once per instance from StringTable.RankedHintLabel. Where it may be
 * applied is governed by Descriptor's inherited AttributeUsage.
 */
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	public class RankedHintDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankedHintLabel();
		public override string Label =>
			label;
	};
};
