/*
 * Property descriptor with a string-table label and Offset -1; other integer settings stay zero.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Retracted : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5012();
        public override int Offset { get; } = -1;
    }
}
