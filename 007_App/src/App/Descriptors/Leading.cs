/*
 * Property descriptor with a string-table label and Minimum 1; every other integer setting stays
 * zero.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Leading : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5014();
        public override int Minimum { get; } = 1;
    }
}
