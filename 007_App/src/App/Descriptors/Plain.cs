/*
 * Descriptor that sets only a label; all integer settings read as zero.
 */
using App.Resources;

namespace App.Descriptors
{
    public class Plain : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5008();
    }
}
