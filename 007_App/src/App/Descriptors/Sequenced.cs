/*
 * Property descriptor with a string-table label and Order 1; other integer settings stay zero.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Sequenced : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5010();
        public override int Order { get; } = 1;
    }
}
