/*
 * Property descriptor with a string-table label and Offset -2; other integer settings stay zero.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Shifted : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5011();
        public override int Offset { get; } = -2;
    }
}
