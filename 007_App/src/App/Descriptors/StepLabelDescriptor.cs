/*
 * Property attribute that sets Rank to 1 and reads Label once per instance from
 * StringTable.StepLabel; all other members are inherited.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class StepLabelDescriptor :
		Descriptor
	{

		/// <summary>
		/// LevelStepDescriptor is the only other descriptor here that overrides Rank, and it also
		/// uses 1.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int rank = 1;
		public override int Rank =>
			rank;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.StepLabel();
		public override string Label =>
			label;
	};
};
