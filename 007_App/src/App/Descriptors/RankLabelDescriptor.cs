/*
 * Property attribute with Order set to 1 and Label taken once per instance from
 * StringTable.CachedString2763; it overrides nothing else.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class RankLabelDescriptor :
		Descriptor
	{

		/// <summary>
		/// Order 1 is the value shared by every descriptor here that overrides Order.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.CachedString2763();
		public override string Label =>
			label;
	};
};
