/*
 * Property descriptor with a string-table label, Factor 1 and Minimum -3; Offset and the rest stay
 * zero.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Spanning : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5017();
        public override int Factor { get; } = 1;
        public override int Minimum { get; } = -3;
    }
}
