/*
 * Attribute for properties that overrides only Label, taking it from StringTable.CaptionLabel once
 * when the instance is built; every other Descriptor member is inherited.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class CaptionDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.CaptionLabel();
		public override string Label =>
			label;
	};
};
