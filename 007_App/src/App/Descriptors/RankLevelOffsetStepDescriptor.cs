/*
 * Property attribute with Order 1, Minimum 1 and Offset -2, and Label read once per instance from
 * StringTable.RankLevelOffsetStepLabel. FullDescriptor carries the same three numbers but draws
 * its label from a different entry.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class RankLevelOffsetStepDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int minimum = 1;
		public override int Minimum =>
			minimum;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -2;
		public override int Offset =>
			offset;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankLevelOffsetStepLabel();
		public override string Label =>
			label;
	};
};
