/*
 * Property attribute with Minimum fixed at 1 and Label read once per instance from
 * StringTable.CachedString2758. It inherits the rest of Descriptor.
 */
using System;
using System.Diagnostics;
using Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class LevelLabelDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int minimum = 1;
		public override int Minimum =>
			minimum;
		/// <summary>
		/// The readonly field captures the string at construction, so later reads of Label return
		/// that same value.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.CachedString2758();
		public override string Label =>
			label;
	};
};
