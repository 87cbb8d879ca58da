/*
 * Property descriptor with a string-table label, Factor 1 and Offset -3; Minimum and the rest stay
 * zero.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Grounded : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5020();
        public override int Factor { get; } = 1;
        public override int Offset { get; } = -3;
    }
}
