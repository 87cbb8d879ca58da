// Stand-in for the host's API (Autodesk.Revit.DB): floors and walls with their types and sketches,
// and sub-transactions inside a transaction.
using System;

namespace Autodesk.Revit.DB
{
    public class FloorType : HostObjAttributes
    {
        public FloorType(Document document) : base(document) { }
    }

    public partial class Floor : HostObject
    {
        public Floor(Document document) : base(document) { }
        public FloorType FloorType => Document.GetElement(GetTypeId()) as FloorType;
        /// <summary>The sketch of the floor's boundary (an invalid id for a floor made without one).</summary>
        public ElementId SketchId { get; set; } = ElementId.InvalidElementId;
    }

    /// <summary>The sketch of a sketch-based element; the element depends on it.</summary>
    public class Sketch : Element
    {
        public Sketch(Document document) : base(document) { }
        public ElementId OwnerId { get; set; } = ElementId.InvalidElementId;
        public SketchPlane SketchPlane { get; set; }
    }

    public enum WallKind { Unknown = -1, Basic = 0, Curtain = 1, Stacked = 2 }

    public class WallType : HostObjAttributes
    {
        public WallType(Document document) : base(document) { }
        public WallKind Kind { get; set; } = WallKind.Basic;
    }

    public partial class Wall : HostObject
    {
        /// <summary>The sketch of a wall drawn by profile (an invalid id for a plain wall).</summary>
        public ElementId SketchId { get; set; } = ElementId.InvalidElementId;
        public Wall(Document document) : base(document) { }
        public WallType WallType => Document.GetElement(GetTypeId()) as WallType;
    }

    /// <summary>A sub-transaction: it needs an open transaction, and rolling it back restores the
    /// document as it was when it started.</summary>
    public class SubTransaction : IDisposable
    {
        private readonly Document document;
        private DocumentSnapshot snapshot;

        public SubTransaction(Document document) { this.document = document; }

        public TransactionStatus Start()
        {
            if (!document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("A sub-transaction needs an open transaction.");
            snapshot = new DocumentSnapshot(document);
            return TransactionStatus.Started;
        }

        public TransactionStatus Commit() { snapshot = null; return TransactionStatus.Committed; }

        public TransactionStatus RollBack()
        {
            snapshot?.Restore();
            snapshot = null;
            return TransactionStatus.RolledBack;
        }

        public void Dispose() => RollBack();
    }
}
