/*
 * Property descriptor with a string-table label, Factor 1, Minimum 2 and Offset -2; the remaining
 * integer settings stay at zero.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Balanced : Descriptor
    {
        public override string Label { get; } = StringTable.GetString4169();
        public override int Factor { get; } = 1;
        public override int Minimum { get; } = 2;
        public override int Offset { get; } = -2;
    }
}
