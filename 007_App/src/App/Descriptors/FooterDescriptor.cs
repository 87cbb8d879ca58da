/*
 * Property attribute overriding only Label, read once per instance from StringTable.TextEntry212.
 * HeadingDescriptor uses the same entry, so the two show identical labels.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class FooterDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.TextEntry212();
		public override string Label =>
			label;
	};
};
