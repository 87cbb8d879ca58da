/*
 * Property descriptor with a string-table label and Weight 1; other integer settings stay zero.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Weighted : Descriptor
    {
        public override string Label { get; } = StringTable.GetString3956();
        public override int Weight { get; } = 1;
    }
}
