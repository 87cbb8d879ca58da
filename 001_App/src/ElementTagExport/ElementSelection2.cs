/*
 * Wraps one Revit element with a lock flag and a SharedKindP selection mode, which default to
 * unlocked and Kind0.
 */
using System.Diagnostics;

namespace ElementTagExport
{
    public class ElementSelection2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Element selectedElement;

        public virtual Autodesk.Revit.DB.Element SelectedElement
        {
            get { return selectedElement; }
            set { selectedElement = value; }
        }

        public virtual bool IsLocked
        {
            get { return isLocked; }
            set { isLocked = value; }
        }

        public virtual Diagram.Model.SharedKindP SelectionMode
        {
            get { return selectionMode; }
            set { selectionMode = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isLocked = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Diagram.Model.SharedKindP selectionMode = Diagram.Model.SharedKindP.Kind0;
    }
}
