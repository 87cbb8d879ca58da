/*
 * Descriptor with Factor 1, sharing its label entry with Closing; other integer settings stay
 * zero.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    public class Single : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5023();
        public override int Factor { get; } = 1;
    }
}
