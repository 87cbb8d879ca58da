/*
 * Property attribute carrying Order 1, Minimum 2 and Offset -2, with Label read once per instance
 * from StringTable.RankLevelOffsetLabel. RankLevelStepDescriptor has these same three numbers, so
 * only the label tells the two apart.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class RankLevelOffsetDescriptor :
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
		/// The string is fetched when the attribute instance is constructed, not on each read of
		/// Label.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankLevelOffsetLabel();
		public override string Label =>
			label;
	};
};
