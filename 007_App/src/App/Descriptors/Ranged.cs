/*
 * Property descriptor with a string-table label, Minimum 1 and Offset -2; remaining integer
 * settings stay zero.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Ranged : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5006();
        public override int Minimum { get; } = 1;
        public override int Offset { get; } = -2;
    }
}
