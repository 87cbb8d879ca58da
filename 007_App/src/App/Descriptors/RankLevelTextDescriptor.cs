/*
 * Property attribute that sets Order to 1 and Minimum to -1, and reads Label once from
 * StringTable.RankLevelTextLabel; Offset is left to Descriptor.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class RankLevelTextDescriptor :
		Descriptor
	{

		/// <summary>
		/// Order matches the value of 1 used by the other rank-named descriptors.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int minimum = -1;
		public override int Minimum =>
			minimum;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankLevelTextLabel();
		public override string Label =>
			label;
	};
};
