using App.Contracts3;

namespace ElementTagExport
{
    /// <summary>
    /// The element a record stands for, kept among the record's attributes: its id value and the
    /// id of the link instance that holds it (-1 for the host document), as AddHandle, ToIdPair,
    /// GetPairedId and GetElementIdValue read it.
    /// </summary>
    public class ElementHandle : Attribute2
    {
        public long ElementIdValue { get; set; } = -1;

        public long LinkId { get; set; } = -1;

        // The same two values under the other names callers use.

        public long IdValue { get => ElementIdValue; set => ElementIdValue = value; }

        public long Dby { get => ElementIdValue; set => ElementIdValue = value; }

        public long DbZ { get => LinkId; set => LinkId = value; }
    }
}
