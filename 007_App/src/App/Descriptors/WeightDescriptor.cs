/*
 * Property attribute that sets Span to 1 and takes Label once per instance from
 * StringTable.GetString4135. Nothing else is overridden.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class WeightDescriptor :
		Descriptor
	{

		/// <summary>
		/// WeightTextDescriptor uses the opposite sign for Span, -1.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int span = 1;
		public override int Span =>
			span;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.GetString4135();
		public override string Label =>
			label;
	};
};
