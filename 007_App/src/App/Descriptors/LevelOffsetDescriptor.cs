/*
 * Property attribute that sets Minimum to 2 and Offset to -2, and reads Label once per instance
 * from StringTable.LazyString1397.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class LevelOffsetDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int minimum = 2;
		public override int Minimum =>
			minimum;
		/// <summary>
		/// Offset is negative while Minimum is positive; both are returned exactly as stored, with
		/// nothing here relating one to the other.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -2;
		public override int Offset =>
			offset;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.LazyString1397();
		public override string Label =>
			label;
	};
};
