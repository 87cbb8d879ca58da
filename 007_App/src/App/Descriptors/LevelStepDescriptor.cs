/*
 * Property attribute setting Minimum to -2 and Rank to 1, and taking Label from
 * StringTable.LevelStepLabel once per instance.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class LevelStepDescriptor :
		Descriptor
	{

		/// <summary>
		/// Minimum may be negative; the override passes the stored value through unchanged, and
		/// RankLevelLabelDescriptor uses the same -2.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int minimum = -2;
		public override int Minimum =>
			minimum;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int rank = 1;
		public override int Rank =>
			rank;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.LevelStepLabel();
		public override string Label =>
			label;
	};
};
