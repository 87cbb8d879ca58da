/*
 * Property attribute overriding only Label, which it reads once from StringTable.TextLabel when
 * the instance is constructed.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class TextDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.TextLabel();
		public override string Label =>
			label;
	};
};
