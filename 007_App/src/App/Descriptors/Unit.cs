/*
 * Descriptor with a string-table label and Factor 1; other settings stay zero.
 */
using App.Resources;

namespace App.Descriptors
{
    public class Unit : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5022();
        public override int Factor { get; } = 1;
    }
}
