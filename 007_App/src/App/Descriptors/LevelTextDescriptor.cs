/*
 * Property attribute with Minimum set to 4, the highest Minimum among these descriptors, and Label
 * read once from StringTable.LevelTextLabel.
 */
using System;
using System.Diagnostics;
using App.Resources;

namespace App.Descriptors
{
	[AttributeUsage(AttributeTargets.Property)]
	public class LevelTextDescriptor :
		Descriptor
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int minimum = 4;
		public override int Minimum =>
			minimum;
		/// <summary>
		/// Label is fixed at construction because the field is readonly and initialized inline.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string label =
			StringTable.LevelTextLabel();
		public override string Label =>
			label;
	};
};
