/*
 * Property attribute with Order 1, Minimum 2 and Offset -2, and Label taken once per instance from
 * StringTable.RankLevelStepLabel. Its numbers equal RankLevelOffsetDescriptor's; only the label
 * source differs.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class RankLevelStepDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int minimum = 2;
		public override int Minimum =>
			minimum;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -2;
		public override int Offset =>
			offset;
		/// <summary>
		/// Being readonly and set inline, the label cannot change after construction.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankLevelStepLabel();
		public override string Label =>
			label;
	};
};
