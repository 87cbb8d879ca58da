/*
 * Descriptor that sets only a label; every integer setting reads as zero.
 */
using App.Resources;

namespace App.Descriptors
{
    public class Tagged : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5016();
    }
}
