/*
 * Property descriptor: string-table label, Minimum 2, all other integer settings left at zero.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Advanced : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5013();
        public override int Minimum { get; } = 2;
    }
}
