/*
 * Property descriptor with a string-table label, Factor 1, Minimum 2 and Offset -3; remaining
 * integer settings stay zero.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Triple : Descriptor
    {
        public override string Label { get; } = StringTable.LazyString1404();
        public override int Factor { get; } = 1;
        public override int Minimum { get; } = 2;
        public override int Offset { get; } = -3;
    }
}
