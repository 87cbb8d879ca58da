/*
 * Descriptor with Factor 1 and the same label entry that Initial uses.
 */
using App.Resources;

namespace App.Descriptors
{
    public class Ending : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5024();
        public override int Factor { get; } = 1;
    }
}
