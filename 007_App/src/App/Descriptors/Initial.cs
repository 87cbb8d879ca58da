/*
 * Descriptor with Factor 1, sharing its label entry with Ending; other settings stay zero.
 */
using App.Resources;

namespace App.Descriptors
{
    public class Initial : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5024();
        public override int Factor { get; } = 1;
    }
}
