/*
 * Property descriptor with the same numbers as Balanced (Factor 1, Minimum 2, Offset -2) but its
 * own label entry.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Paired : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5019();
        public override int Factor { get; } = 1;
        public override int Minimum { get; } = 2;
        public override int Offset { get; } = -2;
    }
}
