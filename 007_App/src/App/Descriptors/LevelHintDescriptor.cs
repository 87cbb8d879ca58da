/*
 * Property attribute that raises Minimum to 3 and reads Label once per instance from
 * StringTable.LevelHintLabel; the remaining Descriptor members are inherited unchanged.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class LevelHintDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int minimum = 3;
		public override int Minimum =>
			minimum;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.LevelHintLabel();
		public override string Label =>
			label;
	};
};
