/*
 * Property attribute that sets Span to -1 and takes Label once per instance from
 * StringTable.WeightTextLabel. Nothing else is overridden.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class WeightTextDescriptor :
		Descriptor
	{

		/// <summary>
		/// This is the negative counterpart of WeightDescriptor's Span of 1, and the value is
		/// returned unchanged.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int span = -1;
		public override int Span =>
			span;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.WeightTextLabel();
		public override string Label =>
			label;
	};
};
