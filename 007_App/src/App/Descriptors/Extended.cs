/*
 * Property descriptor with the same numbers as Compound except Minimum is -3: Factor -1, Offset 3
 * and Weight 2, under its own label entry.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Extended : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5018();
        public override int Factor { get; } = -1;
        public override int Minimum { get; } = -3;
        public override int Offset { get; } = 3;
        public override int Weight { get; } = 2;
    }
}
