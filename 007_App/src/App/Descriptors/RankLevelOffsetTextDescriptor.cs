/*
 * Property attribute giving Order 1, Minimum -1 and Offset -2, and reading Label once per instance
 * from StringTable.RankLevelOffsetTextLabel. RankLevelOffsetHintDescriptor and
 * RankLevelOffsetNoteDescriptor return identical values and label, so the type alone distinguishes
 * them.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class RankLevelOffsetTextDescriptor :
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
