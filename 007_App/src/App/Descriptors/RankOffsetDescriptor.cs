/*
 * Property attribute that sets Order to 1 and Offset to -2, and reads Label once per instance from
 * StringTable.RankOffsetLabel; Minimum is inherited.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class RankOffsetDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		/// <summary>
		/// -2 is the Offset shared by every offset-bearing descriptor here except
		/// OffsetLabelDescriptor.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -2;
		public override int Offset =>
			offset;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankOffsetLabel();
		public override string Label =>
			label;
	};
};
