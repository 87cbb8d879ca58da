/*
 * Property attribute that sets Order to 1, Minimum to 1 and Offset to -2, and reads Label once per
 * instance from StringTable.StringAt3164.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class FullDescriptor :
		Descriptor
	{

		/// <summary>
		/// Each backing field is hidden from debugger variable views, so only the overriding
		/// property appears there.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int order = 1;
		public override int Order =>
			order;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int minimum = 1;
		public override int Minimum =>
			minimum;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int offset = -2;
		public override int Offset =>
			offset;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.StringAt3164();
		public override string Label =>
			label;
	};
};
