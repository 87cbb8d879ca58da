/*
 * Property descriptor with a string-table label, Factor -1, Minimum -2, Offset 3 and Weight 2;
 * Span, Order and Rank stay zero.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Compound : Descriptor
    {
        public override string Label { get; } = StringTable.StringAt3166();
        public override int Factor { get; } = -1;
        public override int Minimum { get; } = -2;
        public override int Offset { get; } = 3;
        public override int Weight { get; } = 2;
    }
}
