/*
 * Property attribute that overrides only Offset, setting it to -1, and Label, which it reads once
 * per instance from StringTable.OffsetLabel.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class OffsetLabelDescriptor :
		Descriptor
	{

		/// <summary>
		/// This is the only Offset of -1 among these descriptors; every other Offset override uses
		/// -2.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -1;
		public override int Offset =>
			offset;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.OffsetLabel();
		public override string Label =>
			label;
	};
};
