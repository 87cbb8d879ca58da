/*
 * Descriptor with a string-table label and Order 1; other settings stay zero.
 */
using App.Resources;

namespace App.Descriptors
{
    public class Terminal : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5027();
        public override int Order { get; } = 1;
    }
}
