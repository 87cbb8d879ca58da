/*
 * Property attribute overriding only Label, fetched once per instance from StringTable.TitleLabel;
 * all numeric members come from Descriptor.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class TitleDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.TitleLabel();
		public override string Label =>
			label;
	};
};
