/*
 * Property attribute setting Order 1, Minimum -1 and Offset -2, with Label read once from
 * StringTable.RankLevelOffsetTextLabel. These match RankLevelOffsetHintDescriptor and
 * RankLevelOffsetTextDescriptor exactly, so code telling them apart must test the attribute type.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class RankLevelOffsetNoteDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int minimum = -1;
		public override int Minimum =>
			minimum;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -2;
		public override int Offset =>
			offset;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankLevelOffsetTextLabel();
		public override string Label =>
			label;
	};
};
