/*
 * Property descriptor that sets only its label; every integer setting keeps the zero default.
 */
using System;
using App.Resources;

namespace App.Descriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Named : Descriptor
    {
        public override string Label { get; } = StringTable.CachedString2734();
    }
}
