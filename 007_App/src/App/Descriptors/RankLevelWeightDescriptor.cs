/*
 * Property attribute with Order 1 and Minimum -3, the lowest Minimum among these descriptors, and
 * Label read once from StringTable.RankLevelWeightLabel.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class RankLevelWeightDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		/// <summary>
		/// The negative value is returned unchanged by the Minimum override.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int minimum = -3;
		public override int Minimum =>
			minimum;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.RankLevelWeightLabel();
		public override string Label =>
			label;
	};
};
