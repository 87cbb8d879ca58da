/*
 * Property attribute with Order 1, Minimum -1, Offset -2 and Label from
 * StringTable.RankLevelOffsetTextLabel. RankLevelOffsetNoteDescriptor and
 * RankLevelOffsetTextDescriptor hold identical values and the same label, so instances of the
 * three differ only by their type.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class RankLevelOffsetHintDescriptor :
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
