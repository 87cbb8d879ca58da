/*
 * Descriptor with Factor 1 and a label entry it shares with Single.
 */
using App.Resources;

namespace App.Descriptors
{
    public class Closing : Descriptor
    {
        public override string Label { get; } = StringTable.GetString5023();
        public override int Factor { get; } = 1;
    }
}
