/*
 * Descriptor with a string-table label and Order 1; other settings stay zero.
 */
using App.Resources;

namespace App.Descriptors
{
    public class Ordered : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5007();
        public override int Order { get; } = 1;
    }
}
